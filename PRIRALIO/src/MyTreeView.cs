using System.Windows.Forms;

namespace PRIRALIO
{
    /// <summary>
    /// The check-box tree of the parameter screens.
    /// </summary>
    public class MyTreeView : TreeView
    {
    }
}
