/*
 * Stores the day counts and amounts for one period, together with a list of summary lines built
 * from individual amounts. CrearDatosImportesPrestaciones filters the supplied amounts by type,
 * groups them by percentage and passes one summary per group to AddImportePrestacionGarantia. That
 * method creates the list on first use and skips entries it already holds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using FluentValidation;
using Ralrolio.Evolution.Laboral.Domain.Calculos;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Nominas
{
    public class DatosCalculoPeriodosIT : Entity
    {
        public string Descripcion { get; set; }

        public decimal DiasBaja { get; set; }

        public decimal DiasBajaNatural { get; set; }

        public decimal PrestacionEmpresa { get; set; }

        public decimal IndemnizacionINSS { get; set; }

        public decimal Garantia { get; set; }

        public decimal BCCIncapacidadTemporal { get; set; }

        public decimal BCPIncapacidadTemporal { get; set; }

        public decimal BRDCC { get; set; }

        public decimal BRDCP { get; set; }

        public TipoSituacionPeriodoEnum Tipo { get; set; }

        public virtual IList<DatosImportePrestacionGarantia> ImportesPrestacionesGarantias { get; set; }

        public DateTime? FechaBajaInicial { get; set; }

        /// <summary>
        /// NumDias is the number of input items in each group. For example, three items at 75 with
        /// amounts 10, 10 and 12 become one line with NumDias 3, Porcentaje 75 and Importe 32.
        /// Nothing is added when no item has the requested type.
        /// </summary>
        internal void CrearDatosImportesPrestaciones(IList<ImportePrestacionOGarantia> importes,
            TipoImportePrestacionesGarantiasEnum tipo)
        {
            var importesTipo = importes.Where(x => x.Tipo == tipo);
            if (importesTipo.Any())
            {
                foreach (var importe in importesTipo.GroupBy(x => x.Porcentaje))
                {
                    var datoImporte = new DatosImportePrestacionGarantia 
                    { 
                        Tipo = tipo, 
                        NumDias = importe.Count(),
                        Porcentaje = importe.Key,
                        Importe = importe.Sum(x => x.Importe)
                    };
                    AddImportePrestacionGarantia(datoImporte);
                }
                
            }
        }

        /// <summary>
        /// Throws on null and creates the list lazily, so callers need not initialise it. The
        /// Contains check uses whatever equality the entity type defines, so a line equal to one
        /// already stored is silently dropped rather than added twice.
        /// </summary>
        public void AddImportePrestacionGarantia(DatosImportePrestacionGarantia importe)
        {
            if (importe == null)
            {
                throw new ArgumentNullException("importe");
            }
            if (ImportesPrestacionesGarantias == null)
            {
                ImportesPrestacionesGarantias = new List<DatosImportePrestacionGarantia>();
            }
            if (!ImportesPrestacionesGarantias.Contains(importe))
            {
                ImportesPrestacionesGarantias.Add(importe);
            }
        }
    }
}
