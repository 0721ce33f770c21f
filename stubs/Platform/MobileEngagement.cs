// Stands in for the phone's analytics SDK (Azure Mobile Engagement): each call the app makes is
// written as one line with its arguments to a log file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ALLATIX.PelsaRix.Interfaces;

namespace PelsaRix.Platform
{
    public sealed class MobileEngagement : IMobileEngagement
    {
        private readonly string path;

        public MobileEngagement(string path)
        {
            this.path = path;
        }

        public void StartActivity(string pageName, Dictionary<string, string> extra = null) => Write("StartActivity", pageName, extra);

        public void SendEvent(string eventName, Dictionary<string, string> extra = null) => Write("SendEvent", eventName, extra);

        public void SendError(string eventName, Dictionary<string, string> extra = null) => Write("SendError", eventName, extra);

        public void SendAppInfo(Dictionary<string, string> appInfo) => Write("SendAppInfo", null, appInfo);

        private void Write(string call, string name, Dictionary<string, string> values)
        {
            var pairs = (values ?? new Dictionary<string, string>()).Select(p => p.Key + "=" + p.Value);
            var line = string.Join(" ", new[] { call, name }.Where(s => s != null).Concat(pairs));
            lock (this)
            {
                File.AppendAllText(path, line.Replace("\n", "\\n") + Environment.NewLine);
            }
        }
    }
}
