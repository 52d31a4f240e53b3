using System;
using System.Data;

namespace torlara.libCommon
{
    /// <summary>
    /// the typed configuration that a configuration file is read into (ReadXml):
    /// &lt;config&gt;&lt;infoGetters&gt;&lt;className&gt;IgBios&lt;/className&gt;&lt;/infoGetters&gt;
    /// &lt;runnerOptions&gt;&lt;name&gt;outputFormat&lt;/name&gt;&lt;value&gt;XML&lt;/value&gt;&lt;/runnerOptions&gt;&lt;/config&gt;
    /// </summary>
    public class config : DataSet
    {
        public infoGettersDataTable infoGetters { get; private set; }
        public runnerOptionsDataTable runnerOptions { get; private set; }

        public config()
        {
            this.DataSetName = "config";
            this.infoGetters = new infoGettersDataTable();
            this.runnerOptions = new runnerOptionsDataTable();
            this.Tables.Add(this.infoGetters);
            this.Tables.Add(this.runnerOptions);
        }

        public class infoGettersDataTable : TypedTableBase<infoGettersRow>
        {
            public infoGettersDataTable() : base()
            {
                this.TableName = "infoGetters";
                this.Columns.Add("className", typeof(string));
            }

            public int Count
            {
                get { return this.Rows.Count; }
            }

            protected override Type GetRowType()
            {
                return typeof(infoGettersRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new infoGettersRow(builder);
            }
        }

        public class infoGettersRow : DataRow
        {
            internal infoGettersRow(DataRowBuilder builder) : base(builder)
            {
            }

            public string className
            {
                get { return (string)this["className"]; }
            }
        }

        /// <summary>
        /// the named options (cvars) of the runner
        /// </summary>
        public class runnerOptionsDataTable : DataTable
        {
            public runnerOptionsDataTable() : base("runnerOptions")
            {
                this.Columns.Add("name", typeof(string));
                this.Columns.Add("value", typeof(string));
            }

            private DataRow find(string name)
            {
                foreach (DataRow row in this.Rows)
                {
                    if ((string)row["name"] == name)
                    {
                        return row;
                    }
                }
                return null;
            }

            public string getCvarString(string name)
            {
                return this.getCvarString(name, null);
            }

            public string getCvarString(string name, string defaultValue)
            {
                DataRow row = this.find(name);
                return row == null || row.IsNull("value") ? defaultValue : (string)row["value"];
            }

            public bool getCvarBoolean(string name)
            {
                return this.getCvarBoolean(name, false);
            }

            public bool getCvarBoolean(string name, bool defaultValue)
            {
                string value = this.getCvarString(name);
                return value == null ? defaultValue : bool.Parse(value);
            }

            public void setCvar(string name, object value)
            {
                this.setCvar(name, value, true);
            }

            /// <summary>
            /// sets an option; without overwrite a value that is already set stays
            /// </summary>
            public void setCvar(string name, object value, bool overwrite)
            {
                DataRow row = this.find(name);
                if (row == null)
                {
                    this.Rows.Add(name, value == null ? null : value.ToString());
                }
                else if (overwrite)
                {
                    row["value"] = value == null ? null : value.ToString();
                }
            }
        }
    }
}
