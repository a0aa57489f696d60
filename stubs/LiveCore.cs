// Stand-in for the LiveCore video processor at the other end of TO_LIVECORE and FROM_LIVECORE.
// It is not the device: it only holds values and answers in the form that the module writes and
// parses. A command is [indexes,][value]NAME, NAME being its last five letters; without a value it
// is a query. Every command is answered with NAME, the indexes and the value now held (0 until
// set). PSloa and PSlot are actions: a non-zero set is answered, then answered again with 0, done.
using System;
using System.Collections.Generic;
using System.Text;

namespace LiveCoreStandIn
{
    public class LiveCore
    {
        readonly Dictionary<string, string> values = new Dictionary<string, string>();

        /// <summary>Takes one write, one or more commands each ending with LF, and returns the
        /// replies, each ending with CR LF.</summary>
        public string Write(string data)
        {
            var replies = new StringBuilder();
            foreach (string command in data.Split('\n', StringSplitOptions.RemoveEmptyEntries))
            {
                string name = command.Substring(command.Length - 5);
                string[] parts = command.Substring(0, command.Length - 5).Split(',');
                string value = parts[parts.Length - 1];
                string address = parts.Length == 1 ? name : name + string.Join(",", parts, 0, parts.Length - 1) + ",";
                if (value.Length > 0)
                    values[address] = value;
                replies.Append(address + values.GetValueOrDefault(address, "0") + "\r\n");
                if ((name == "PSloa" || name == "PSlot") && value.Length > 0 && value != "0")
                {
                    values[address] = "0";
                    replies.Append(address + "0\r\n");
                }
            }
            return replies.ToString();
        }
    }
}
