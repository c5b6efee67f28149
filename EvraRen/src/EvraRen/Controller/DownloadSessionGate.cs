/*
 * Tracks one current session id and an active flag under a single lock, so work started for an
 * older session can recognize that it has been superseded. Begin issues a new id and marks it
 * active. TryComplete clears the flag, so only the first completion after a Begin returns true.
 * The remaining methods compare a caller's id with the current one.
 */
using System;

namespace EvraRen.Controller
{
    internal sealed class DownloadSessionGate
    {
        private readonly object _syncRoot = new object();
        private int _currentSessionId;
        private bool _active;

        internal int Begin()
        {
            lock (_syncRoot)
            {
                // Ids wrap from int.MaxValue back to 1, so 0 only appears before the first Begin.
                _currentSessionId = _currentSessionId == int.MaxValue ? 1 : _currentSessionId + 1;
                _active = true;
                return _currentSessionId;
            }
        }

        internal bool TryComplete(out int sessionId)
        {
            lock (_syncRoot)
            {
                sessionId = _currentSessionId;
                if (!_active)
                {
                    return false;
                }

                _active = false;
                return true;
            }
        }

        internal bool IsCurrent(int sessionId)
        {
            lock (_syncRoot)
            {
                return sessionId == _currentSessionId;
            }
        }

        internal bool IsActive(int sessionId)
        {
            lock (_syncRoot)
            {
                return _active && sessionId == _currentSessionId;
            }
        }

        /// <summary>
        /// The action runs while the lock is held, so Begin cannot move to a new id mid-action.
        /// Only the id is checked here, not the active flag.
        /// </summary>
        internal bool ExecuteIfCurrent(int sessionId, Action action)
        {
            lock (_syncRoot)
            {
                if (sessionId != _currentSessionId)
                {
                    return false;
                }

                action?.Invoke();
                return true;
            }
        }
    }
}
