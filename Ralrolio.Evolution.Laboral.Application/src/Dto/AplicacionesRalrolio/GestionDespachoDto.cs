/*
 * Holds one company's monthly processing counts and renders them as a single semicolon-separated
 * line.
 */
using Ralrolio.Core.Infraestructure.Utils;
using Caliburn.Micro;

namespace Ralrolio.Evolution.Laboral.Application.Dto.AplicacionesRalrolio
{
	public class GestionDespachoDto
	{
        public string CodigoEmpresa { get; set; }
        public string NifCif { get; set; }
        public string RazonSocial { get; set; }
        public int Anyo { get; set; }
        public int Mes { get; set; }
        public int NumeroNominasCalculadas { get; set; }
        public int NumeroFiniquitosCalculados { get; set; }
        public int NumeroAltas { get; set; }
        public int NumeroBajas { get; set; }
        public int NumeroTrabajadoresEnAlta { get; set; }
        /// <summary>
        /// Fields come out in declaration order as ten values with nine separators and no trailing
        /// one. A null string adds nothing, so its column stays empty but in place. Accents are
        /// stripped from the whole line at the end, RazonSocial included.
        /// </summary>
        public override string ToString()
        {
            string resultado = string.Empty;
            resultado += CodigoEmpresa + ";";
            resultado += NifCif + ";";
            resultado += RazonSocial + ";";
            resultado += Anyo + ";";
            resultado += Mes + ";";
            resultado += NumeroNominasCalculadas + ";";
            resultado += NumeroFiniquitosCalculados + ";";
            resultado += NumeroAltas + ";";
            resultado += NumeroBajas + ";";
            resultado += NumeroTrabajadoresEnAlta;
            return resultado.RemoveAccents();
        }
	}
}
