using System;
using System.Collections.Generic;
using System.Linq;
using torlara.libAudit.info;
using torlara.libAudit.output;

namespace torlara.libAudit
{
    public class AuditRunner
    {
        public interface Listener
        {
            void fireStart(int taskCount);
            void fireCompleted(AuditRunner theRunner);
            void fireException(Exception e);
            void fireTaskCompleted();
            void fireTaskStarted(string s);
        }

        private readonly List<Listener> listeners = new List<Listener>();
        private readonly List<InfoGetter> infoGetters = new List<InfoGetter>();
        private readonly ResultsGroup mainResultsGroup = new ResultsGroup("buildAudit");
        private volatile bool cancelRequested = false;

        public AuditRunner()
        {
        }

        public AuditRunner(Listener listener)
        {
            this.addListener(listener);
        }

        public void addListener(Listener listener)
        {
            this.listeners.Add(listener);
        }

        public void addInfoGetters(List<InfoGetter> infoGetters)
        {
            this.infoGetters.AddRange(infoGetters);
        }

        /// <summary>
        /// adds a new instance of the info getter class that a configuration file names, by class name or full name
        /// </summary>
        public void addInfoGettersFromConfiguration(string className)
        {
            Type type = typeof(InfoGetter).Assembly.GetTypes().FirstOrDefault(t =>
                (t.Name == className || t.FullName == className) && !t.IsAbstract && typeof(InfoGetter).IsAssignableFrom(t));

            if (type == null)
            {
                Logger.warn("Unknown info getter in the configuration: " + className);
                return;
            }

            this.infoGetters.Add((InfoGetter)Activator.CreateInstance(type));
        }

        public int getInfoGetterCount()
        {
            return this.infoGetters.Count;
        }

        public ResultsGroup getMainResultsGroup()
        {
            return this.mainResultsGroup;
        }

        public void requestCancel()
        {
            Logger.normal("Cancel requested, the audit stops after the current task.");
            this.cancelRequested = true;
        }

        public bool isCancelRequested()
        {
            return this.cancelRequested;
        }

        public void run()
        {
            this.listeners.ForEach(l => l.fireStart(this.infoGetters.Count));

            foreach (InfoGetter infoGetter in this.infoGetters)
            {
                if (this.cancelRequested)
                {
                    break;
                }

                this.listeners.ForEach(l => l.fireTaskStarted(infoGetter.Name));
                try
                {
                    infoGetter.run(this.mainResultsGroup);
                }
                catch (Exception e)
                {
                    this.listeners.ForEach(l => l.fireException(e));
                }
                this.listeners.ForEach(l => l.fireTaskCompleted());
            }

            if (this.cancelRequested)
            {
                Logger.normal("Audit cancelled.");
                return;
            }

            this.listeners.ForEach(l => l.fireCompleted(this));
        }
    }
}
