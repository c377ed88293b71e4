// Stand-in for the host's Overlord.Utilities.DataHandling: the helper that offers the host's
// variables in a command's combo boxes.
using System.Windows.Forms;

namespace Overlord.Utilities.DataHandling
{
    public static class Helper
    {
        /// <summary>
        /// Fills the combo with the names of the host's variables, after a blank entry when
        /// whitespace is set. The host's variables carry no type here, so none is filtered out.
        /// </summary>
        public static void ComboAddVariables(ref ComboBox combo, bool whitespace = true, bool shouldFilterType = true)
        {
            if (whitespace)
            {
                combo.Items.Add(string.Empty);
            }
            foreach (string name in Core.Variables.Keys)
            {
                combo.Items.Add(name);
            }
        }
    }
}
