using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.ConceptoCalculators
{
    /// <summary>
    /// Gives the theoretical amount of a concept for a salary without running a payroll.
    /// </summary>
    internal class ImporteTeoricoCalculator : IImporteTeoricoCalculator
    {
        public int CodigoConcepto { get; set; }
        public Sueldo Sueldo { get; set; }

        public ImporteTeoricoCalculator(int codigoConceptoSalarial, Sueldo sueldo)
        {
            this.CodigoConcepto = codigoConceptoSalarial;
            this.Sueldo = sueldo;
        }

        /// <summary>
        /// Método que calcula la cantidad teórica que debe de tener un concepto a partir de los
        /// datos informados en el sueldo.
        /// </summary>
        public decimal Calcular()
        {
            // Stays zero when there is no salary or the concept is found neither on the worker nor
            // on the category.
            decimal cantidad = 0;

            if (this.Sueldo != null)
            {
                // Buscamos el concepto en el listado de conceptos del trabajador
                Entities.Trabajadores.ConceptosSalariales.ConceptoSalarialTrabajador conceptoTrabajador = this.Sueldo.Ficha.DatosConceptosSalariales.ConceptosSalarialesTrabajador.FirstOrDefault(x => x.ConceptoSalarialMaestro.Codigo == CodigoConcepto);

                if (conceptoTrabajador != null)
                {
                    // The worker's informed amount takes priority over the agreement category
                    // amount.
                    cantidad = conceptoTrabajador.ImporteInformado;
                }
                else if (Sueldo.Ficha.DatosIdentificacion.CategoriaConvenio != null)
                {
                    // Si no está en los conceptos del trabajador, miramos en los de la categoría si está
                    Entities.Empresas.Convenios.ConceptoSalarialCategoria conceptoCategoria = this.Sueldo.Ficha.DatosIdentificacion.CategoriaConvenio.ConceptosSalariales.FirstOrDefault(x => x.ConceptoSalarial.Codigo == CodigoConcepto);
                    if (conceptoCategoria != null)
                    {
                        cantidad = conceptoCategoria.Importe;
                    }
                }
            }

            return cantidad;
        }
    }
}
