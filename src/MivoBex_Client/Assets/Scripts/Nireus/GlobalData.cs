/*
 * Holds one process-wide pass type string behind a lazily created singleton; it reads null until
 * setPassType is first called.
 */
namespace Nireus
{
    public class GlobalData
    {
        private static GlobalData _instance;
        private string _pass_type;

        public static GlobalData getInstance()
        {
            if (_instance == null)
            {
                _instance = new GlobalData();
            }

            return _instance;
        }

        public void setPassType(string pass_type)
        {
            _pass_type = pass_type;
        }

        public string getPassType()
        {
            return _pass_type;
        }
    }
}
