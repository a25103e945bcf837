/*
 * Carries the source and destination being processed when a copy failed, together with the
 * exception and a message, all fixed at construction and read-only. CLDCopyFile passes ex.Message,
 * so there Message matches Exception.Message.
 */
using System;

namespace Navi.Base.CopyFile
{
    public class CopyErrorEventArgs : EventArgs
    {
        private string _Source;
        private string _Destination;
        private string _Message;
        private Exception _Exception;

        public CopyErrorEventArgs(string Source, string Destination, Exception Exception, string Message)
        {
            _Source = Source;
            _Destination = Destination;
            _Exception = Exception;
            _Message = Message;
        }

        public string Source
        {
            get { return _Source; }
        }

        public string Destination
        {
            get { return _Destination; }
        }

        public String Message
        {
            get { return _Message; }
        }

        public Exception Exception
        {
            get { return _Exception; }
        }
    }
}
