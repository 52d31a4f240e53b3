/*
 * Runs the audit without any window. It marks the shared config as autorun and registers each
 * configured info getter by class name. It falls back to the default set only if none got
 * registered, then subscribes itself as the listener and runs. On completion it saves the main
 * results group through an outputter chosen by the "outputFormat" runner option. The other
 * callbacks only log.
 */
using System;
using torlara.libAudit;
using torlara.libAudit.output;

namespace torlara.standalone.cli
{
    class SilentApplication : AuditRunner.Listener
    {
        public SilentApplication()
        {
            // Set on the shared config, so any code that later reads autorun sees an automatic
            // run.
            Program.runtimeConfig.autorun = true;
            Logger.debug( "Build audit running silently." );

            AuditRunner runner = new AuditRunner();

            foreach( torlara.libCommon.config.infoGettersRow infoGetter in Program.runtimeConfig.infoGetters )
            {
                runner.addInfoGettersFromConfiguration(infoGetter.className);
            }

            // The count is checked rather than the configured list, so the defaults are also used
            // when configured names add no getters.
            if( runner.getInfoGetterCount() == 0 )
            {
                runner.addInfoGetters( Program.runtimeConfig.defaultInfogetters );
            }
            // Registered before run so that fireStart and the task callbacks reach this object.
            runner.addListener( this );

            runner.run();
        }


        #region AuditRunner.Listener Members

        public void fireStart(int taskCount)
        {
            Logger.debug("Started with task count: " + taskCount);
        }

        public void fireCompleted(AuditRunner theRunner)
        {
            // The format comes from the runner options here, while FormProgress reads
            // runtimeConfig.outputFormat instead.
            AuditResultOutputter op = AuditResultOutputter.factory(Program.runtimeConfig.runnerOptions.getCvarString("outputFormat"));

            op.setFilename( Program.runtimeConfig.fileResults );

            op.setMainGroup( theRunner.getMainResultsGroup() );
            op.save();

            Logger.debug( "Runner has completed!, wrote to: " + op.getFilename() );
        }

        public void fireException(Exception e)
        {
            // Sets the global flag so later code can tell that the run hit an exception.
            Logger.exceptionsHaveOcoured = true;
            Logger.exception(e, "Runner exception.");
        }

        public void fireTaskCompleted()
        {
            Logger.debug( "Task complete." );
        }

        public void fireTaskStarted(string s)
        {
            Logger.debug( "Task started: " + s );
        }
        #endregion
    }
}
