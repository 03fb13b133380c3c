using UnityEngine;

using PriveLio;
using PriveLio.Diagnostics;

// One package button on a PackagePage: its name, clears and stars, locked or complete.
public class PackageWidget : MonoBehaviour, IHandlerBase, IWidget
{
    private const int LEVEL_COUNT = 20;
    private const int STAR_PER_LEVEL = 3;

    public tk2dTextMesh title;
    public tk2dTextMesh clearCount;
    public tk2dTextMesh starCount;
    public GameObject lockObj;
    public GameObject completeObj;

    private int pacIdx;
    private bool isOpened;
    private tk2dUIItem item;

    public bool IsOpened { get { return isOpened; } }
    public int packIdx { get { return pacIdx; } }

    public void Init(GameObject target, int pacIdx, bool isOpened, bool isComplete)
    {
        this.pacIdx = pacIdx;
        this.isOpened = isOpened;

        if (item == null)
        {
            item = GetComponent<tk2dUIItem>();
        }
        Debugger.Assert(item != null);
        item.sendMessageTarget = target;

        Data.LevelTable table = DataContainer<Data.Root>.Data.PackageTables[pacIdx];
        int firstLevel = LEVEL_COUNT * pacIdx;

        title.text = table.displayName;
        clearCount.text = string.Format("{0}/{1}", GameData.GetPackageClearCount(firstLevel), table.infos.Length);
        starCount.text = string.Format("{0}/{1}", GameData.GetPackageStarCount(firstLevel), table.infos.Length * STAR_PER_LEVEL);

        lockObj.SetActive(!isOpened);
        completeObj.SetActive(isComplete);
    }

    public void SetActive(bool active)
    {
        gameObject.SetActive(active);
    }

    // "package name/previous package name", as PreviewPopupHandler splits it.
    public string GetPreviewMessage()
    {
        if (pacIdx <= 0)
        {
            return null;
        }

        Data.LevelTable[] tables = DataContainer<Data.Root>.Data.PackageTables;
        return string.Format("{0}/{1}", tables[pacIdx].displayName, tables[pacIdx - 1].displayName);
    }

    public void DoDataExchange()
    {
    }
}
