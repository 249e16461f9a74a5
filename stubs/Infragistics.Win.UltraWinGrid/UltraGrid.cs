// Stand-in for Infragistics' commercial UltraGrid, which no registry serves:
// a plain Windows Forms grid under the same name.
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
    /// <summary>
    /// Empty body: only DataGridView members exist, none of UltraGrid's own.
    /// </summary>
    public class UltraGrid : DataGridView
    {
    }
}
