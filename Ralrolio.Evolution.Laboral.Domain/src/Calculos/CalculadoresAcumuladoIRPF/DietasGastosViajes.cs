/*
 * Works out the allowance amount for the IRPF accumulation from one of two sources. When a
 * CalculoNominaBase is given, the five exempt amounts it already holds are added. Without one, the
 * payroll concepts flagged by MarcaDieta or MarcaKilometraje are summed instead. In both cases,
 * when a payroll is given, concepts whose collective-agreement concept carries key "01" are then
 * added, skipping flagged ones. A null or zero total becomes null; any other total is rounded.
 */
#region

using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;

#endregion

namespace Ralrolio.Evolution.Laboral.Domain.Calculos.CalculadoresAcumuladoIRPF
{
	public class DietasGastosViajes : BaseCalculoAcumuladoIRPFValor
	{
		public DietasGastosViajes(CalculoNominaBase calculoNominaBase)
		{
			CalculoNominaBase = calculoNominaBase;
		}

		private CalculoNominaBase CalculoNominaBase { get; set; }

		public override decimal? Calcular(Nomina nomina, decimal? porcentajeIRPF = null)
		{
			decimal? importe = null;

            // The precomputed exempt amounts take precedence, so the flagged payroll concepts are
            // read only when no CalculoNominaBase was given.
            if (CalculoNominaBase != null)
            {
                importe = CalculoNominaBase.ImporteExentoPernoctacionEspanya +
                    CalculoNominaBase.ImporteExentoNoPernoctacionEspanya +
                    CalculoNominaBase.ImporteExentoPernoctacionExtranjero +
                    CalculoNominaBase.ImporteExentoNoPernoctacionExtranjero +
                    CalculoNominaBase.ImporteExentoKilometraje;
            }
            else if (nomina != null)
            {
                // Grabar en B009:
                foreach (ConceptoSalarialNomina conceptoSalarial in nomina.ConceptosSalariales)
                {
                    if (nomina.MarcaDieta(conceptoSalarial) || nomina.MarcaKilometraje(conceptoSalarial))
                    {
                        importe = importe.Safe() + conceptoSalarial.Devengo;
                    }
                }
            }

			// Grabar en B009: los conceptos salariales del convenio que tengan asignada la relacion de Valores Monetarios '01' DIETAS DE VIAJES

			if (nomina != null)
			{
				#region

				IList<int> codigos = nomina.Ficha.DatosIdentificacion.ConvenioColectivo.ConceptosSalariales
					.Where(c => c.OtrasRetribucionesClaveL != null && c.OtrasRetribucionesClaveL.Codigo.Equals("01"))
					.Select(c => c.Codigo)
					.ToList();

				#endregion

				foreach (ConceptoSalarialNomina conceptoSalarial in nomina.ConceptosSalariales
					.Where(c => codigos.Contains(int.Parse(c.Codigo)))
					.ToList())
				{
                    // Flagged concepts are skipped here so that, on the payroll path, none of them
                    // is counted twice.
                    if (!nomina.MarcaDieta(conceptoSalarial) && !nomina.MarcaKilometraje(conceptoSalarial))
                    {
                        importe = importe.Safe() + conceptoSalarial.Devengo;
                    }
                }
			}

			// Example: exempt amounts of 30 and 12 plus an unflagged key "01" concept of 8 give
			// 50, which is then rounded; a total of 0 gives null.
			return importe != null && importe.Value != 0 ? importe.Value.Redondear() : (decimal?) null;
		}
	}
}
