using System;

namespace Fenrizo.Navione.NaviFile
{
    /// <summary>
    /// Raised when clearing a file's attributes or deleting it fails (Source and Destination both
    /// hold that file's full path), and when an error ends the run (both hold the folder being
    /// deleted). Message is fixed text and Exception is the one caught.
    /// </summary>
    public class DeleteErrorEventArgs : EventArgs
    {
        private string _Source;
        private string _Destination;
        private string _Message;
        private Exception _Exception;
       

        public DeleteErrorEventArgs(string Source, string Destination, Exception Exception, string Message)
        {
            _Source = Source;
            _Destination = Destination;
            _Exception = Exception;
            _Message = Message;
        }

        public string Source
        {
            get
            {
                return _Source;
            }
        }

        public string Destination
        {
            get
            {
                return _Destination;
            }
        }

        public String Message
        {
            get
            {
                return _Message;
            }
        }

        public Exception Exception
        {
            get
            {
                return _Exception;
            }
        }
    }
}
