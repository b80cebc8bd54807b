/*
 * Holds the four string values of a certificate exchange (certificado, cif, pwd and
 * serial_certificado_antiguo) as a plain class with get and set accessors and no checks. If it is
 * written with XmlSerializer, the lowercase property names become element names exactly as
 * spelled, because no attributes rename them.
 */
namespace Ralrolio.Evolution.Domain.Entities.Authentication.XML
{
    public class CertificadoNetContrata
    {
        private string _certificado;
        private string _cif;
        private string _pwd;
        private string _serial_certificado_antiguo;

        public string certificado
        {
            get
            {
                return _certificado;
            }
            set
            {
                _certificado = value;
            }
        }


        public string cif
        {
            get
            {
                return _cif;
            }
            set
            {
                _cif = value;
            }
        }

        public string pwd
        {
            get
            {
                return _pwd;
            }
            set
            {
                _pwd = value;
            }
        }

        public string serial_certificado_antiguo
        {
            get
            {
                return _serial_certificado_antiguo;
            }
            set
            {
                _serial_certificado_antiguo = value;
            }
        }
    }
}
