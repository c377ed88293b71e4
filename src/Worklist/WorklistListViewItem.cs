/*
 * Builds a list row whose text is the plate number, followed by protocol and annotation sub-items,
 * the column order the form indexes.
 */
using System.Windows.Forms;

namespace Overlord.Commands.GEIncell2000.Worklist
{
    internal class WorklistListViewItem : ListViewItem
    {
        internal WorklistListViewItem(int plateNumber, string protocolName, string annotation)
        {
            this.Text = plateNumber.ToString();
            this.SubItems.Add(protocolName);
            this.SubItems.Add(annotation);
        }
    }
}
