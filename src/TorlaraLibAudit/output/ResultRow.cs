using System;
using System.Collections.Generic;

namespace torlara.libAudit.output
{
    public class ResultRow : AbstractResult, IComparable<ResultRow>
    {
        public ResultRow(string nameSystem) : base("row", nameSystem)
        {
        }

        public ResultRow addField(string nameSystem, string value)
        {
            this.children.Add(new ResultRowField(nameSystem, value));
            return this;
        }

        /// <summary>
        /// rows sort by their fields' values, first field first
        /// </summary>
        public int CompareTo(ResultRow other)
        {
            List<ResultRowField> mine = this.getChildren<ResultRowField>();
            List<ResultRowField> theirs = other.getChildren<ResultRowField>();

            for (int i = 0; i < Math.Min(mine.Count, theirs.Count); i++)
            {
                int compared = string.Compare(mine[i].getAttribute("value"), theirs[i].getAttribute("value"), StringComparison.OrdinalIgnoreCase);
                if (compared != 0)
                {
                    return compared;
                }
            }
            return mine.Count.CompareTo(theirs.Count);
        }
    }
}
