/*
 * Steps through one protocol's credential list, keeping the index of the credential that last got
 * a response. That credential is offered first and skipped by later MoveNext calls. Callers read
 * GetCurrent, advance with MoveNext, record success with SetRespondingCredential, and rewind with
 * MoveToBeginIfEndIsReached once the list is used up. A position of -1 means the responding
 * credential is the current one.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using static NDEngine.Discovery;
using log4net;
using NDEngine.Output;
using NDEngine.Utils;
using Newtonsoft.Json;
using System.Collections.Concurrent;
using log4net.Repository.Hierarchy;

namespace NDEngine.General
{
    public class ProtocolCredentialsData<T>
    {
        private readonly List<T> _credentialsList;
        private int _curPos;
        private int _respondingPos;
        /// <summary>
        /// Once set, MoveNext returns false and SetRespondingCredential does nothing; nothing in
        /// this class clears it.
        /// </summary>
        private bool _respondedInCurrentRun;

        public ProtocolCredentialsData(List<T> credentialsList, int respCredentialndex)
        {
            _credentialsList = credentialsList;
            _respondingPos = respCredentialndex;
            // With a known responder the walk starts at -1 so that credential comes first; without
            // one it starts at index 0.
            _curPos = respCredentialndex == -1 ? 0 : -1;
        }

        public void SetRespondingCredential()
        {
            if (_respondedInCurrentRun)
            {
                return;
            }
            _respondedInCurrentRun = true;
            if (_curPos != -1)
            {
                _respondingPos = _curPos;
                _curPos = -1;
            }
        }

        public bool MoveNext()
        {
            if (_respondedInCurrentRun)
            {
                return false;
            }

            int i = _curPos + 1;
            for (; i < _credentialsList.Count; ++i)
            {
                if (i != _respondingPos)
                {
                    _curPos = i;
                    return true;
                }
            }
            // Leaving _curPos at Count marks the end for MoveToBeginIfEndIsReached. E.g. Count 3,
            // responder 1, from 0: this returns index 2, and the next call stops at 3 and returns
            // false.
            _curPos = i;
            return false;
        }

        public T GetCurrent()
        {
            try
            {
                if (_curPos == -1)
                {
                    return _credentialsList[_respondingPos];
                }

                if (_credentialsList != null && _credentialsList.Any() && _curPos >= 0 && _curPos < _credentialsList.Count)
                {
                    return _credentialsList[_curPos];
                }
            }
            catch (Exception exc)
            {
                _log.ErrorFormat("<Exception = {0}>", exc);
            }
            // An empty list, an out-of-range position or a caught exception yields default(T).
            return default(T);
        }

        public void MoveToBeginIfEndIsReached()
        {
            if (_curPos >= _credentialsList.Count)
            {
                _curPos = _respondingPos == -1 ? 0 : -1;
            }
        }

        protected static readonly ILog _log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
    }
}
