using System;
using System.CodeDom.Compiler;
using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.AsesorDesk
{
    /// <summary>
    /// Clase de Entidad de las variaciones del Excel para Asesor Desk
    /// </summary>
    public class VariacionConceptoSalarialAsesorDesk : BaseObject
    {
        /// <summary>
        /// Este id sera siempre 0
        /// </summary>
        public string IdDescarga { get; set; }
        /// <summary>
        /// Mes de liquidación
        /// </summary>
        public int Mes { get; set; }
        /// <summary>
        /// Año de liquidación
        /// </summary>
        public int Anyo { get; set; }
        /// <summary>
        /// Codigo del concepto
        /// </summary>
        public string CodigoConcepto { get; set; }
        /// <summary>
        /// Codigo del centro de trabajo
        /// </summary>
        public string CodigoCentroTrabajo { get; set; }
        /// <summary>
        /// importe del concepto, normalmente tendrá un string.Empty
        /// </summary>
        public string ValorIntroducido { get; set; }
        /// <summary>
        /// This is null when ValorIntroducido is empty or not numeric, so a blank cell is told
        /// apart from a zero. Parsing uses the current culture, so "1,5" and "1.5" read differently
        /// by locale.
        /// </summary>
        public decimal? Valor
        {
            get
            {
                var resultado = default(Decimal);
                if(Decimal.TryParse(ValorIntroducido,out resultado))
                {
                    return resultado;
                }
                return null;
            }
        }
        /// <summary>
        /// Id del empleado de Laboral
        /// </summary>
        public string IdLaboralEmpleado { get; set; }

        public int IdLaboralEmpleadoInt
        {
            get {
                // The -1 is always overwritten by TryParse. A failed parse returns 0, so an
                // invalid id is indistinguishable from an employee id of 0.
                var number = -1;
                if(Int32.TryParse(IdLaboralEmpleado, out number))
                {
                    return number;
                }
                return 0;
            }
        }
        /// <summary>
        /// Código de convenio del trabajador
        /// </summary>
        public string CodigoConvenio { get; set; }
    }
}
