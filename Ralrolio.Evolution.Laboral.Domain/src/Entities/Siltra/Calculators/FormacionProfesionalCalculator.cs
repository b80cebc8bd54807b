using System.Linq;
using Ralrolio.Core.Domain;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Siltra.Calculators
{
    /// <summary>
    /// The calculator of the formacion profesionall amounts.
    /// </summary>
    public class FormacionProfesionalCalculator : ImporteDesglosadoCalculator
    {
        #region Constructors
        /// <summary>
        /// Constructor of the class.
        /// </summary>
        /// <param name="repositoryFactory">The repository factory to use.</param>
        /// <param name="nominas">The nominas informed.</param>
        /// <param name="atrasos">The atrasos informed.</param>
        /// <param name="finiquitos">The finiquitos informed.</param>
        public FormacionProfesionalCalculator(IRepositoryFactory repositoryFactory, IQueryable<Nomina> nominas, IQueryable<Atraso> atrasos, IQueryable<ReciboFiniquito> finiquitos)
            : base(repositoryFactory, nominas, atrasos, finiquitos, null, null, null)
        {
        }
        #endregion

        #region Methods
        /// <summary>
        /// Calculate the base amount of the table.
        /// </summary>
        /// <returns>The base amount of the table.</returns>
        public override decimal CalcularBase()
        {
            decimal importe = 0;

            // Each source that has matching concepts replaces the running value rather than adding
            // to it, so the last non-empty source decides the result: atrasos over finiquitos over
            // nominas. For example, a nomina base of 1000 and an atraso base of 200 return 200,
            // not 1200. Reordering these blocks changes which source wins.
            if (Nominas != null && Nominas.Count() > 0)
            {
                // Concept codes are stored as text, so the enum value is converted to its integer
                // string before comparing. A code stored with padding or another format will not
                // match.
                var nominaConcepto = from n in Nominas.SelectMany(n => n.ConceptosSalariales.Where(c => c.Codigo.Equals(((int)ConceptosNominaEnum.DeduccionFormacionProfesionalTrabajador).ToString())))
                                     select n;

                //Calculamos el importe de las nominas
                //por el concepto de base de cotizacion de formacion profesional
                if (nominaConcepto != null && nominaConcepto.Count() > 0)
                    importe = nominaConcepto.Select(c => c.Importe).Sum();
            }

            // Finiquitos are read through the FIN_RIC concept, unlike nominas and atrasos, which
            // share the plain FP concept.
            if (Finiquitos != null && Finiquitos.Count() > 0)
            {
                var finiquitoConcepto = from n in Finiquitos.SelectMany(n => n.ConceptosSalariales.Where(c => c.Codigo.Equals(((int)ConceptosNominaEnum.DeduccionFormacionProfesionalTrabajadorVacacionesNoDisfrutadas).ToString())))
                                        select n;

                //Calculamos el importe de los finiquito
                //por el concepto de base de cotizacion de formacion profesional del Finiquito
                if (finiquitoConcepto != null && finiquitoConcepto.Count() > 0)
                    importe = finiquitoConcepto.Select(c => c.Importe).Sum();
            }

            // When no atraso carries the concept, the value from the earlier blocks is kept.
            if (Atrasos != null && Atrasos.Count() > 0)
            {
                var atrasoConcepto = from n in Atrasos.SelectMany(n => n.ConceptosSalariales.Where(c => c.Codigo.Equals(((int)ConceptosNominaEnum.DeduccionFormacionProfesionalTrabajador).ToString())))
                                     select n;

                //Calculamos el importe de los atrasos
                //por el concepto de base de cotizacion de formacion profesional
                if (atrasoConcepto != null && atrasoConcepto.Count() > 0)
                    importe = atrasoConcepto.Select(c => c.Importe).Sum();
            }

            // Returns 0 when every source is null or has no matching concept.
            return importe;
        }

        /// <summary>
        /// Calculate the amount of the table.
        /// </summary>
        /// <returns>The amount of the table.</returns>
        public override decimal CalcularImporte()
        {
            // Worker and employer amounts are kept apart because each is replaced on its own. A
            // later source that has only a worker concept overrides the worker amount and leaves
            // the employer amount from an earlier source.
            decimal importeTrabajadores = 0, importeEntidad = 0;

            //Calculamos el importe
            //de nominas
            if (Nominas != null && Nominas.Count() > 0)
            {
                // The worker amount is the Deduccion of the base concept, not its Importe, which
                // is what CalcularBase uses.
                var nominaConceptoTrabajadores = from n in Nominas.SelectMany(n => n.ConceptosSalariales.Where(c => c.Codigo.Equals(((int)ConceptosNominaEnum.DeduccionFormacionProfesionalTrabajador).ToString())))
                                                 select n;

                // The employer share comes from the company contribution lines, summed by
                // Aportacion.
                var nominaConceptoEntidad = from n in Nominas.SelectMany(nent => nent.AportacionesEmpresa.Where(c => c.Codigo.Equals(((int)ConceptosNominaEnum.AportacionFormacionProfesionalEmpresa).ToString())))
                                            select n;

                //Calculamos el importe de las nominas
                //por el concepto de base de cotizacion de formacion profesional
                if (nominaConceptoTrabajadores != null && nominaConceptoTrabajadores.Count() > 0)
                    importeTrabajadores = nominaConceptoTrabajadores.Select(c => c.Deduccion).Sum();

                // Without matching contribution lines, the employer amount stays at its previous
                // value.
                if (nominaConceptoEntidad != null && nominaConceptoEntidad.Count() > 0)
                    importeEntidad = nominaConceptoEntidad.Select(c => c.Aportacion).Sum();
            }

            //Calculamos el importe
            //de los finiquitos
            if (Finiquitos != null && Finiquitos.Count() > 0)
            {
                // Finiquitos use the FIN_RIC variants for both the worker concept and the employer
                // contribution.
                var finiquitoConceptoTrabajadores = from n in Finiquitos.SelectMany(n => n.ConceptosSalariales.Where(c => c.Codigo.Equals(((int)ConceptosNominaEnum.DeduccionFormacionProfesionalTrabajadorVacacionesNoDisfrutadas).ToString())))
                                                    select n;

                var finiquitoConceptoEntidad = from n in Finiquitos.SelectMany(nent => nent.AportacionesEmpresa.Where(c => c.Codigo.Equals(((int)ConceptosNominaEnum.AportacionFormacionProfesionalEmpresaVacacionesNoDisfrutadas).ToString())))
                                               select n;

                //Calculamos el importe de los finiquitos
                //por el concepto de base de cotizacion de formacion profesional del Finiquito
                if (finiquitoConceptoTrabajadores != null && finiquitoConceptoTrabajadores.Count() > 0)
                    importeTrabajadores = finiquitoConceptoTrabajadores.Select(c => c.Deduccion).Sum();

                if (finiquitoConceptoEntidad != null && finiquitoConceptoEntidad.Count() > 0)
                    importeEntidad = finiquitoConceptoEntidad.Select(c => c.Aportacion).Sum();
            }

            //Calculamos el importe de los atrasos
            if (Atrasos != null && Atrasos.Count() > 0)
            {
                // Atrasos use the same codes as nominas, so they are told apart only by the
                // collection they are read from.
                var atrasoConceptoTrabajadores = from n in Atrasos.SelectMany(n => n.ConceptosSalariales.Where(c => c.Codigo.Equals(((int)ConceptosNominaEnum.DeduccionFormacionProfesionalTrabajador).ToString())))
                                                 select n;

                var atrasoConceptoEntidad = from n in Atrasos.SelectMany(nent => nent.AportacionesEmpresa.Where(c => c.Codigo.Equals(((int)ConceptosNominaEnum.AportacionFormacionProfesionalEmpresa).ToString())))
                                            select n;

                //Calculamos el importe de los atrasos
                //por el concepto de base de cotizacion de formacion profesional
                if (atrasoConceptoTrabajadores != null && atrasoConceptoTrabajadores.Count() > 0)
                    importeTrabajadores = atrasoConceptoTrabajadores.Select(c => c.Deduccion).Sum();

                if (atrasoConceptoEntidad != null && atrasoConceptoEntidad.Count() > 0)
                    importeEntidad = atrasoConceptoEntidad.Select(c => c.Aportacion).Sum();
            }

            // The result is the worker amount plus the employer amount. For example, a Deduccion
            // of 1.00 and an Aportacion of 6.00 return 7.00.
            return importeTrabajadores + importeEntidad;
        }
        #endregion
    }
}
