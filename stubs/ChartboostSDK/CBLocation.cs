// Stand-in for the Chartboost SDK's CBLocation: a named ad location.
namespace ChartboostSDK
{
    public class CBLocation
    {
        public static readonly CBLocation Default = new CBLocation("Default");

        private readonly string m_name;

        private CBLocation(string name)
        {
            m_name = name;
        }

        public override string ToString()
        {
            return m_name;
        }
    }
}
