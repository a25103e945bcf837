/*
 * Data holder for one statistics record: a cpid, device id, user id, operation type and button.
 * Each is a string that starts empty and is exposed through a get/set property with no checks.
 */
namespace pcNaviOne
{
    public class StatInfo
    {
        private string m_cpid = "";
        private string device_id = "";
        private string u_id = "";
        private string op_type = "";
        private string op_button = "";

        public StatInfo()
        {

        }
        public string CpId
        {
            get { return m_cpid; }
            set { m_cpid = value; }
        }
        public string DeviceId
        {
            get { return device_id; }
            set { device_id = value; }
        }
        public string Uid
        {
            get { return u_id; }
            set { u_id = value; }
        }
        public string OpType
        {
            get { return op_type; }
            set { op_type = value; }
        }
        public string OpButton
        {
            get { return op_button; }
            set { op_button = value; }
        }
    }
}
