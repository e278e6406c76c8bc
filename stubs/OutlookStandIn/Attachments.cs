// Stand-in for Outlook: the attachments of a mail item, kept as file paths.
using System.Collections.Generic;
using System.IO;

namespace OutlookStandIn
{
    [System.Runtime.InteropServices.ComVisible(true)]
    public class Attachments
    {
        private readonly List<string> _paths = new List<string>();

        public int Count
        {
            get { return _paths.Count; }
        }

        public IList<string> Paths
        {
            get { return _paths.AsReadOnly(); }
        }

        /// <summary>Adds a file; like Outlook, a file that is not there is refused.</summary>
        public object Add(string source)
        {
            if (!File.Exists(source))
                throw new FileNotFoundException("Cannot add the attachment: the file was not found.", source);
            _paths.Add(source);
            return source;
        }
    }
}
