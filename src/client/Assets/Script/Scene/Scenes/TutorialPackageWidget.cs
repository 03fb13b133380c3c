using UnityEngine;

using PriveLio;
using PriveLio.Diagnostics;

// The tutorial package button on the first PackagePage.
public class TutorialPackageWidget : MonoBehaviour, IHandlerBase, IWidget
{
    public tk2dTextMesh title;
    public tk2dTextMesh clearCount;

    private tk2dUIItem item;

    public void Init(GameObject target)
    {
        if (item == null)
        {
            item = GetComponent<tk2dUIItem>();
        }
        Debugger.Assert(item != null);
        item.sendMessageTarget = target;
        item.SendMessageOnClickMethodName = "OnClickTutorialPackage";

        Data.LevelTable table = DataContainer<Data.Root>.Data.TutorialTables[0];
        title.text = table.displayName;
        clearCount.text = string.Format("{0}/{1}", GameData.GetTutorialClearCount(), table.infos.Length);
    }

    public void DoDataExchange()
    {
    }
}
