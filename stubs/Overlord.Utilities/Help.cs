// Stand-in for the host's Overlord.Utilities.Help: the help topics a command offers the host's
// help dock.
using System.Collections.Generic;

namespace Overlord.Utilities.Help
{
    public class HelpTopic
    {
        public HelpTopic(string name, string helpFileName, string page)
        {
            Name = name;
            HelpFileName = helpFileName;
            Page = page;
        }

        public string Name { get; }

        public string HelpFileName { get; }

        public string Page { get; }
    }

    public class HelpCategory : List<HelpTopic>
    {
        public HelpCategory(string name, string helpFileName)
        {
            Name = name;
            HelpFileName = helpFileName;
        }

        public string Name { get; }

        public string HelpFileName { get; }
    }
}
