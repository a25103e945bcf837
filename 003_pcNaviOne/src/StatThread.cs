/*
 * Runs a background loop that, every 4 seconds, takes one queued StatInfo from Common and passes
 * it to Common.stat, until the shared static isStop is set.
 */
using System.Threading;

namespace pcNaviOne
{
    public class StatThread
    {
        private Thread thread = null;
        public static bool isStop = false;

        public void start()
        {
            if (thread == null)
                thread = new Thread(new ThreadStart(run));
            thread.IsBackground = true;
            thread.Start();
        }

        public void run()
        {
            while (!isStop)
            {
                if (Common.StatInfoQueue.Count > 0)
                {
                    StatInfo m_StatInfo = Common.GetQueue();
                    if (m_StatInfo != null)
                        Common.stat(m_StatInfo);
                }

                // A backlog of n items therefore takes about 4n seconds to drain.
                Thread.Sleep(4000);
            }
        }
    }
}
