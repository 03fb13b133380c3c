using UnityEngine;

// A page of the package scroll: its children are the package widgets
// (on the first page, the tutorial package widget).
public class PackagePage : MonoBehaviour
{
}
