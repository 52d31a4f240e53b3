namespace torlara.libAudit.output
{
    public class ResultsGroup : AbstractResult
    {
        public readonly string name;

        public ResultsGroup(string nameSystem) : base("group", nameSystem)
        {
            this.name = nameSystem;
        }

        public ResultsGroup getOrAddResultsGroup(string nameSystem)
        {
            foreach (ResultsGroup group in this.getChildren<ResultsGroup>())
            {
                if (group.name == nameSystem)
                {
                    return group;
                }
            }

            ResultsGroup added = new ResultsGroup(nameSystem);
            this.children.Add(added);
            return added;
        }

        public ResultRow addResultRow(string nameSystem)
        {
            ResultRow row = new ResultRow(nameSystem);
            this.children.Add(row);
            return row;
        }
    }
}
