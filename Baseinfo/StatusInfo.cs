namespace Fenrizo.Navione.Baseinfo
{
    /// <summary>
    /// State of a running operation; isLock keeps the host from switching modules until it ends.
    /// </summary>
    public class StatusInfo
    {
        public enum emStatus
        {
            None,
            Ready,
            FindingItem,
            Success,
            结束行为
        }

        public emStatus Status;
        public string opCaption;
        public bool isLock;

        public StatusInfo(emStatus status, string opCaption, bool isLock)
        {
            this.Status = status;
            this.opCaption = opCaption;
            this.isLock = isLock;
        }
    }
}
