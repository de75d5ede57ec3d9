// Stands in for the maker's Floware library (not available); written from its callers.
using System;
using System.Threading.Tasks;
using Quartz;
using Quartz.Impl;

namespace Floware.Quartz
{
    /// <summary>Hands on to Quartz: runs an action on a cron schedule (on Quartz's worker threads).</summary>
    public static class QuartzUtils
    {
        static IScheduler scheduler;

        /// <summary>A cron expression for every n seconds.</summary>
        public static string GetExpnSecond(int n)
        {
            return string.Format("0/{0} * * * * ?", n);
        }

        public static void Invoke(string name, string cronExpr, Action act)
        {
            lock (typeof(QuartzUtils))
            {
                if (scheduler == null)
                {
                    scheduler = new StdSchedulerFactory().GetScheduler().Result;
                    scheduler.Start().Wait();
                    // Stopped with its AppDomain: Mono's unload (a test host's) otherwise waits on the scheduler thread.
                    AppDomain.CurrentDomain.DomainUnload += (s, e) => scheduler.Shutdown(false).Wait(5000);
                }
            }
            var job = JobBuilder.Create<ActionJob>().WithIdentity(name).Build();
            job.JobDataMap.Put("act", act);
            scheduler.ScheduleJob(job, TriggerBuilder.Create().WithIdentity(name).WithCronSchedule(cronExpr).Build()).Wait();
        }
    }

    /// <summary>Runs the job's action; one run at a time.</summary>
    [DisallowConcurrentExecution]
    public class ActionJob : IJob
    {
        public Task Execute(IJobExecutionContext context)
        {
            ((Action)context.JobDetail.JobDataMap["act"])();
            return Task.CompletedTask;
        }
    }
}
