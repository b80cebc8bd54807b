/*
 * Abstract base for responses that carry msg and reason strings. It cannot be created directly;
 * derived response types inherit both values, which stay null until set.
 */
namespace Ralrolio.Evolution.Laboral.Domain.XML.NetContrata
{
    public abstract class RespuestaNetContrata
    {
        private string _msgField;
        private string _reasonField;

        #region "Propiedades XML"

        public string msg
        {
            get
            {
                return _msgField;
            }
            set
            {
                _msgField = value;
            }
        }

        public string reason
        {
            get
            {
                return _reasonField;
            }
            set
            {
                _reasonField = value;
            }
        }

        #endregion
    }
}
