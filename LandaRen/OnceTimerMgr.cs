using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;

namespace LandaRen
{
    public delegate void OnceTimerHandler(object[] parameters);

    /// <summary>
    /// Once-timers: a handler is registered for each kind of timer, and Start calls it once after the interval.
    /// </summary>
    class OnceTimerMgr
    {
        private static OnceTimerMgr _instance = new OnceTimerMgr();

        private Log _log = new Log(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Its lock also guards _timers; both maps are read and changed only under it.
        /// </summary>
        private Dictionary<WSOnceTimer, OnceTimerHandler> _handlers = new Dictionary<WSOnceTimer, OnceTimerHandler>();
        private Dictionary<WSOnceTimer, Timer> _timers = new Dictionary<WSOnceTimer, Timer>();

        private OnceTimerMgr() { }

        public static OnceTimerMgr GetInstance()
        {
            return _instance;
        }

        public void Register(WSOnceTimer timerType, OnceTimerHandler handler)
        {
            lock (_handlers)
            {
                _handlers[timerType] = handler;
            }
        }

        /// <summary>
        /// Starting a timer that is still pending replaces it.
        /// </summary>
        public void Start(WSOnceTimer timerType, int interval, params object[] parameters)
        {
            lock (_handlers)
            {
                Timer timer = null;
                // The timer is created unarmed, so the callback cannot run before the variable is
                // assigned and the timer stored.
                timer = new Timer(state => Fire(timerType, timer, parameters));
                Timer old;
                if (_timers.TryGetValue(timerType, out old))
                {
                    old.Dispose();
                }
                _timers[timerType] = timer;
                // Armed only after it is stored, so Fire finds it; the infinite period makes it
                // fire once.
                timer.Change(interval, Timeout.Infinite);
            }
        }

        private void Fire(WSOnceTimer timerType, Timer timer, object[] parameters)
        {
            OnceTimerHandler handler;
            lock (_handlers)
            {
                // A disposed or replaced timer can still deliver a callback; only the currently
                // stored timer may run the handler.
                if (!_timers.ContainsKey(timerType) || _timers[timerType] != timer)
                {
                    return;
                }
                _timers.Remove(timerType);
                timer.Dispose();
                _handlers.TryGetValue(timerType, out handler);
            }
            if (handler == null)
            {
                _log.Error("No handler registered for once-timer " + timerType);
                return;
            }
            try
            {
                // Called outside the lock, so a slow handler does not hold up Start or Register on
                // other threads.
                handler(parameters);
            }
            catch (Exception ex)
            {
                _log.Error("Once-timer " + timerType + " failed", ex);
            }
        }
    }
}
