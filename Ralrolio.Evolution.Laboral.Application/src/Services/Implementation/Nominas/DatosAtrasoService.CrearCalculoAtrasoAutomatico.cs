/*
 * Builds the calculation of an automatic salary arrear and reads earlier revisions of the same
 * arrear. CrearCalculoAtrasoAutomatico copies the arrear's salary concepts into a fresh
 * calculation. When a payslip is given, it fills the IT bases, the high bases, the deductions,
 * IRPF, company cost, tramos and bonus. Each step writes into the AtrasoDto that later steps read,
 * and Actualizar runs last. The IT steps subtract what earlier revisions already stored for the
 * same period and worker, and CreateAtrasoAutomaticoDto and GetBrutoCotizableAtrasoCC derive an
 * arrear's starting values from a calculated payslip and its concepts.
 */
#region Using Directives

using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Calculos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Tramos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;

using AutoMapper;
using Ralrolio.Core.Application.Dto;

#endregion

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Nominas
{
    public partial class DatosAtrasoService :
        ComplementariaService
            <
            DatosAtraso,
            DatosAtrasoDto>,
        IDatosAtrasoService
    {







        #region CalculoAtraso Implementation


        /// <summary>
        /// Fills atraso.Calculo and the AtrasoDto's amounts in a fixed order, because GetDtoCC,
        /// GetDtoCP and the IRPF getters read fields that the earlier steps set on the same atraso.
        /// </summary>
        private void CrearCalculoAtrasoAutomatico(decimal brutoCotizableAtrasoCC, decimal brutoCotizableAtrasoCP, decimal brutoCotizableAtrasosAnterioresCC, decimal brutoCotizableAtrasosAnterioresCP,
            CalculoNominaBase calculoSimulado, DatosAtrasoDto datosAtraso, AtrasoDto atraso, Nomina nomina, IList<Domain.Entities.Nominas.Atraso> atrasosBonus,
            IList<Tramo> tramosLiquidacionComplementaria, IList<Tramo> tramosAtrasosAnteriores, IList<ConceptoSalarialNomina> conceptosSalarialesAtraso, bool descontarAtrasosAnteriores)

        {
            // Replaces any earlier calculation, so running this again for the same arrear starts
            // from an empty concept list.
            atraso.Calculo = new Domain.Entities.Nominas.Atraso();
            // The recalculated payslip never sees the month's bonuses nor the earlier arrears deducted: with either, the part
            // above the maximum base is taken as a manual arrear's, on what the month contributed before it, not from the
            // payslips' difference (a bonus wholly above the maximum stores no tramos, so the bonuses themselves count).
            bool solidaridadSobreAnteriores = atrasosBonus.Count > 0 || descontarAtrasosAnteriores;

            // Recorremos los conceptosSalariales y si no son porcentaje con cantidad > 0, los pasa a 1 día
            atraso.Calculo.Conceptos = new List<Concepto>();
            // Changes Cantidad and Importe on the concepts passed in, not on copies, so the
            // caller's list sees the new values.
            foreach (Domain.Entities.Nominas.ConceptoSalarialNomina concepto in conceptosSalarialesAtraso)
            {
                // The worker's solidarity lines are then GetDtoCC's.
                if (solidaridadSobreAnteriores && new[] { ConceptosNominaEnum.DeduccionTrabajadorCAST1, ConceptosNominaEnum.DeduccionTrabajadorCAST2, ConceptosNominaEnum.DeduccionTrabajadorCAST3 }
                    .Any(c => concepto.Codigo == ((int)c).ToString()))
                    continue;
                // A fixed concept with Cantidad 30 and Importe 900 ends as Cantidad 1 and Importe
                // 0, while percentage concepts and those with Cantidad 0 are added as they are.
                if (!concepto.IsPorcentaje && concepto.Cantidad > 0)
                {
                    concepto.Cantidad = 1;
                    concepto.Importe = 0;
                }
                atraso.Calculo.Conceptos.Add(concepto);
            }



            // With no payslip, the arrear keeps only its concepts and Actualizar, and no bases,
            // deductions or tramos are set.
            if (nomina != null)
            {
                // Los importes relacionados con IT se dejan a 0 si es un atraso de otro número de días, no nos sirven para indemnizar
                if (nomina.Tramos != null && nomina.Tramos.Count > 0)
                {
                    // Decides, together with a computed value of zero, whether the IT bases below
                    // keep their calculated amount or are set to 0.
                    bool aplicaCalculoBaseIT = AplicaCalculoBaseIT(datosAtraso, nomina, tramosAtrasosAnteriores, calculoSimulado);

                    decimal bccITCalculado = GetBCCIT(calculoSimulado, nomina, datosAtraso);
                    if (aplicaCalculoBaseIT || bccITCalculado == 0)
                    {
                        // Example: calculated 500 with 650 already stored by earlier revisions
                        // gives -150, which is clamped to 0, so a revision never returns IT base.
                        decimal bccAtrasoRevisionAnterior = GetBCCITAtrasoRevisionAnterior(datosAtraso, atraso);
                        atraso.BCCIT = bccITCalculado - bccAtrasoRevisionAnterior;
                        atraso.BCCIT = atraso.BCCIT < 0 ? 0 : atraso.BCCIT;
                    }
                    else
                        atraso.BCCIT = 0;

                    // Same rule as the BCC IT base above, applied to BCP with its own
                    // earlier-revision total.
                    decimal bcpITCalculado = GetBCPIT(calculoSimulado, nomina, datosAtraso);
                    if (aplicaCalculoBaseIT || bcpITCalculado == 0)
                    {
                        decimal bcpAtrasoRevisionAnterior = GetBCPITAtrasoRevisionAnterior(datosAtraso, atraso);
                        atraso.BCPIT = bcpITCalculado - bcpAtrasoRevisionAnterior;
                        atraso.BCPIT = atraso.BCPIT < 0 ? 0 : atraso.BCPIT;
                    }
                    else
                        atraso.BCPIT = 0;

                    // Runs after both IT bases are set, since it receives the atraso carrying
                    // them.
                    CalcularPrestacionGarantiaIT(calculoSimulado, datosAtraso, nomina, atraso);
                    atraso.BCCAlta = GetBCCAlta(calculoSimulado, brutoCotizableAtrasoCC, brutoCotizableAtrasosAnterioresCC);
                    // The overtime amounts count only toward the BCP base: CP gross 1000 plus
                    // overtime 50 plus structural 20 gives 1070.
                    atraso.BCPAlta = GetBCPAlta(calculoSimulado, brutoCotizableAtrasoCP + atraso.HorasExtraAtraso + atraso.HorasExtraEstructuralesAtraso, brutoCotizableAtrasosAnterioresCP);
                    if (solidaridadSobreAnteriores)
                    {
                        // Its part above the maximum base, for the solidarity lines GetDtoCC adds.
                        atraso.BrutoCotizableAtrasosAnterioresCC = brutoCotizableAtrasosAnterioresCC;
                        // Runs before GetDtoCC, which reads BrutoCotizableAtrasosAnterioresCC and
                        // the solidarity result set here.
                        CalcularCotizacionAdicionalSolidaridad(atraso, calculoSimulado);
                    }
                    // Both deductions come after the bases, because they read them from atraso.
                    atraso.DtoCC = GetDtoCC(nomina, atraso, calculoSimulado);
                    atraso.DtoCP = GetDtoCP(nomina, atraso, calculoSimulado);
                }

                // A one-element list lets the base-retribution helpers work on this single
                // calculation, with its Ficha set first.
                IList<Domain.Entities.Nominas.Atraso> lstAtrasos = new List<Domain.Entities.Nominas.Atraso>();
                atraso.Calculo.Ficha = nomina.Ficha;
                lstAtrasos.Add(atraso.Calculo);
                atraso.IRPFDinerario = this.GetBaseRetribuciones(lstAtrasos);
                atraso.RetribucionEspecieAtraso = this.GetBaseRetribucionesEnEspecie(lstAtrasos);
                // Overtime and IRPF deductions follow the IRPF bases set just above on atraso.
                atraso.DtoHorasExtra = GetDtoHorasExtra(nomina, atraso);
                atraso.DtoHorasExtraEstructurales = GetDtoHorasExtraEstructurales(nomina, atraso);
                atraso.DtoIRPFDinerario = GetDtoIRPFDinerario(datosAtraso, atraso);
                atraso.DtoIRPFEspecie = GetDtoIRPFEspecie(nomina, datosAtraso, atraso);
                // With bonuses, the employer's solidarity is the lines GetDtoCC built, as a manual arrear's.
                atraso.CosteEmpresaSegSocial = GetCosteEmpresaSegSocial(nomina, atraso, solidaridadSobreAnteriores ? null : calculoSimulado);



                // Fills the calculation data before GenerarTramos builds the tramos from the same
                // calculation.
                RellenarDatosCalculo(datosAtraso, atraso, nomina);



                GenerarTramos(atraso.Calculo, datosAtraso, nomina, calculoSimulado);
                // Reads the tramos just generated, and esCalculoManual false marks the arrear as
                // automatic.
                atraso.BonificacionSegSocial = GetBonificacionSegSocial(calculoSimulado, nomina, atraso, esCalculoManual: false);
            }


            // Runs in both branches, so an arrear without a payslip also gets its calculation
            // updated.
            atraso.Calculo.Actualizar();
        }


        /// <summary>
        /// 
        /// Obtiene el Valor del BCC IT en las revisiones salariales anteriores.
        /// 
        /// </summary>
        private decimal GetBCCITAtrasoRevisionAnterior(DatosAtrasoDto datosAtraso, AtrasoDto atraso)
        {
            // Revision 1 or lower has no earlier revision, so it returns 0 without querying.
            decimal bccAtrasoRevisionAnterior = 0;
            if (datosAtraso.Revision > 1)
            {
                // Adds up BCCIncapacidadTemporal of arrears from earlier revisions of the same
                // year and worker that start on this arrear's FechaInicio. The nullable Sum gives
                // null when nothing matches, and Safe turns that into the decimal returned.
                bccAtrasoRevisionAnterior = RepositoryFactory.GetAll<DatosAtraso>()
                                                             .Where(x => x.Revision < datosAtraso.Revision && x.Ejercicio == datosAtraso.Ejercicio && x.Trabajador.Id == datosAtraso.Trabajador.Id)
                                                             .SelectMany(x => x.Atrasos)
                                                             .Where(x => x.FechaInicio == atraso.FechaInicio)
                                                             .Sum(x => (decimal?)x.BCCIncapacidadTemporal)
                                                             .Safe();
            }

            return bccAtrasoRevisionAnterior;
        }

        /// <summary>
        /// 
        /// Obtiene el Valor del BCP IT en las revisiones salariales anteriores.
        /// 
        /// </summary>
        private decimal GetBCPITAtrasoRevisionAnterior(DatosAtrasoDto datosAtraso, AtrasoDto atraso)
        {
            // Mirrors GetBCCITAtrasoRevisionAnterior, adding BCPIncapacidadTemporal instead.
            decimal bccAtrasoRevisionAnterior = 0;
            if (datosAtraso.Revision > 1)
            {
                bccAtrasoRevisionAnterior = RepositoryFactory.GetAll<DatosAtraso>()
                                                             .Where(x => x.Revision < datosAtraso.Revision && x.Ejercicio == datosAtraso.Ejercicio && x.Trabajador.Id == datosAtraso.Trabajador.Id)
                                                             .SelectMany(x => x.Atrasos)
                                                             .Where(x => x.FechaInicio == atraso.FechaInicio)
                                                             .Sum(x => (decimal?)x.BCPIncapacidadTemporal)
                                                             .Safe();
            }

            return bccAtrasoRevisionAnterior;
        }


        /// <summary>
        /// Makes an arrear for one calculated payslip: its dates, Ficha and worker, its gross
        /// amounts, overtime and prorrata, then the data RellenarDatosCalculo derives.
        /// </summary>
        private static AtrasoDto CreateAtrasoAutomaticoDto(Nomina nominaCalculada, DatosAtrasoDto datosAtrasoDto, decimal importeProrrata, decimal brutoCotizableAtrasoCC, decimal brutoCotizableAtrasoCP,
                                                           decimal horasExtraNormalesAtraso, decimal horasExtraEstructuralesAtraso)
        {
            //Crear los atrasos que se corresponden con los sueldos individuales de la simulación.
            AtrasoDto atrasoAutomatico = new AtrasoDto();
            atrasoAutomatico.FechaInicio = nominaCalculada.FechaInicio;
            atrasoAutomatico.FechaFin = nominaCalculada.FechaFin;
            atrasoAutomatico.FichaListDto = nominaCalculada.Ficha.ProjectedAs<FichaListDto>();
            atrasoAutomatico.TrabajadorListDto = nominaCalculada.Trabajador.ProjectedAs<TrabajadorListDto>();
            // The single gross is the rounded mean of CC and CP: 1200 and 1301 give 1250.5 before
            // Redondear.
            atrasoAutomatico.BrutoCotizableAtraso = ((brutoCotizableAtrasoCC + brutoCotizableAtrasoCP) / 2).Redondear();
            atrasoAutomatico.BrutoCotizableAtrasoCC = brutoCotizableAtrasoCC;
            atrasoAutomatico.BrutoCotizableAtrasoCP = brutoCotizableAtrasoCP;
            atrasoAutomatico.HorasExtraAtraso = horasExtraNormalesAtraso;
            atrasoAutomatico.HorasExtraEstructuralesAtraso = horasExtraEstructuralesAtraso;
            atrasoAutomatico.ImporteProrrataAtraso = importeProrrata;
            // Gives RellenarDatosCalculo an empty calculation to work on.
            atrasoAutomatico.Calculo = new Domain.Entities.Nominas.Atraso();

            // Calculamos los datos en base a los resultados del cálculo de la nómina.
            RellenarDatosCalculo(datosAtrasoDto, atrasoAutomatico, nominaCalculada);

            return atrasoAutomatico;
        }

        /// <summary>
        /// Returns the CC gross as earnings minus deductions of the arrear concepts whose code
        /// matches a simulated concept flagged ContigenciasComunesTrabajadorOrCentro, plus positive
        /// extra-pay and prorrata amounts. Example: Devengo 1000, Deduccion 100, pagas 200,
        /// prorrata 0 gives 1100.
        /// </summary>
        private decimal GetBrutoCotizableAtrasoCC(CalculoNominaBase calculoSimulado, IList<ConceptoSalarialNomina> conceptosAtraso, decimal importePagasDistribuidas, decimal importeProrrata)
        {
            // Codes are matched as strings, with the master concept's Codigo converted to text,
            // and concepts without a match add nothing.
            decimal brutoCotizableAtrasoCC = conceptosAtraso.Where(x => calculoSimulado.ConceptosSalariales.Where(a => a.ContigenciasComunesTrabajadorOrCentro).Any(b => b.ConceptoSalarialMaestro.Codigo.ToString() == x.Codigo)).Sum(x => x.Devengo);
            brutoCotizableAtrasoCC -= conceptosAtraso.Where(x => calculoSimulado.ConceptosSalariales.Where(a => a.ContigenciasComunesTrabajadorOrCentro).Any(b => b.ConceptoSalarialMaestro.Codigo.ToString() == x.Codigo)).Sum(x => x.Deduccion);

            // Only positive amounts are added, so a zero or negative value leaves the gross
            // unchanged.
            if (importePagasDistribuidas > 0)
                brutoCotizableAtrasoCC += importePagasDistribuidas;

            if (importeProrrata > 0)
                brutoCotizableAtrasoCC += importeProrrata;

            return brutoCotizableAtrasoCC;
        }

        #endregion

    }
}
