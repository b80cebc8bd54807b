/*
 * Helpers that turn a bonus's arrears (Atraso) into payroll amounts. Two generic sums add up the
 * common and professional contribution bases over a list of salaries, including their prorated
 * amounts. Other methods take the arrears' IRPF base, its contribution bases and the original
 * Nomina's employer percentages and bonuses, and write IRPF, employer contribution and bonus lines
 * into atraso.Calculo, read as a Sueldo. Each returns the amount it added. atraso.Calculo must be
 * set, and its own employer solidarity lines must already exist before the employer cost is read,
 * since that cost sums them at the end.
 */
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Nominas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Calculos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Factories.Nominas;
using FluentValidation;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Application.Dto;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Nominas
{
    public partial class BonusService : ComplementariaService<Bonus, BonusDto>, IBonusService
    {
        /// <summary>
        /// Replaces each arrears entry's Ficha with the entity loaded from the repository by the
        /// same Id, so later steps read the stored record; every Ficha must be non-null because its
        /// Id is read first.
        /// </summary>
        private void AsegurarFichas(List<Atraso> atrasosAnterioresActuales)
        {
            foreach (var nomina in atrasosAnterioresActuales)
                nomina.Ficha = RepositoryFactory.GetById<Ficha>(nomina.Ficha.Id);
        }

        /// <summary>
        /// Coge el valor de la BCC cuando hay varios suledos y pagas extras.
        /// </summary>
        private static decimal GetImporteBrutoContingenciasComunes<TSueldo>(IList<TSueldo> sueldos) where TSueldo : Sueldo
        {
            // Adds up, over every salary, devengo minus deduccion of each nómina concept that the
            // salary reports as contributing to common contingencies, then adds the prorated
            // amount. Example: two Nominas whose contributing concepts net 1000 and 500, each with
            // ImporteProrrata 100, give 1700.
            decimal result = 0;
            decimal importePreviaActual = 0;
            decimal importeProrrata = 0;

            // An empty list returns 0.
            foreach (var sueldo in sueldos)
            {
                //carga los conceptos de liquido para calcular el importe 
                if (sueldo.Conceptos != null)
                {
                    // Only ConceptoSalarialNomina entries are considered; a salary with null
                    // Conceptos still adds its prorated amount below.
                    foreach (var concepto in sueldo.Conceptos.OfType<ConceptoSalarialNomina>().ToList())
                    {
                        // Which concepts count is decided by the salary itself. A contributing
                        // concept that only deducts lowers the base.
                        bool cotiza = sueldo.CotizaContigenciasComunes(concepto);
                        if (cotiza)
                        {
                            if (typeof(TSueldo) == typeof(Nomina))
                            {
                                result += concepto.Devengo - concepto.Deduccion;
                            }
                            else
                            {
                                result += concepto.Devengo - concepto.Deduccion;
                            }
                            
                        }
                    }
                }

                //Coge los conceptos calculados de prorrata
                if (typeof(TSueldo) == typeof(Nomina))
                {
                    // The prorated field is chosen by the generic type argument, not by each
                    // item's runtime type. With TSueldo as plain Sueldo no prorated amount is
                    // added, even if the items are Nominas or Atrasos.
                    var nomina = sueldo as Nomina;
                    importeProrrata += nomina.ImporteProrrata;
                }
                else if (typeof(TSueldo) == typeof(Atraso))
                {
                    var atraso = sueldo as Atraso;
                    importeProrrata += atraso.ImporteProrrataAtraso;
                }
            }

            // Total is the concept sum plus the accumulated prorated amounts.
            result = result + importePreviaActual + importeProrrata;

            return result;
        }

        /// <summary>
        /// Coge el valor de la BCP cuando hay varios suledos y pagas extras.
        /// </summary>
        private static decimal GetImporteBrutoContingenciasProfesionales<TSueldo>(IList<TSueldo> sueldos) where TSueldo : Sueldo
        {
            // Same accumulation as the common-contingency sum, with the same prorated handling,
            // but each concept is tested with CotizaContigenciasProfesionales, so a concept can
            // count in one base and not the other.
            decimal result = 0;
            decimal importePreviaActual = 0;
            decimal importeProrrata = 0;

            foreach (var sueldo in sueldos)
            {
                //carga los conceptos de liquido para calcular el importe 
                if (sueldo.Conceptos != null)
                {
                    foreach (var concepto in sueldo.Conceptos.OfType<ConceptoSalarialNomina>().ToList())
                    {
                        bool cotiza = sueldo.CotizaContigenciasProfesionales(concepto);
                        if (cotiza)
                        {
                            if (typeof(TSueldo) == typeof(Nomina))
                            {
                                result += concepto.Devengo - concepto.Deduccion;
                            }
                            else
                            {
                                result += concepto.Devengo - concepto.Deduccion;
                            }
                        }
                    }
                }

                //Coge los conceptos calculados de prorrata
                if (typeof(TSueldo) == typeof(Nomina))
                {
                    var nomina = sueldo as Nomina;
                    importeProrrata += nomina.ImporteProrrata;
                }
                else if (typeof(TSueldo) == typeof(Atraso))
                {
                    var atraso = sueldo as Atraso;
                    importeProrrata += atraso.ImporteProrrataAtraso;
                }
            }

            result = result + importePreviaActual + importeProrrata;

            return result;
        }

        /// <summary>
        /// Computes the IRPF withheld on the arrears' monetary IRPF base at the worker's applied
        /// percentage and appends it as a deduction line to atraso.Calculo. Returns the rounded
        /// withholding. Each call adds another line.
        /// </summary>
        private decimal GetDtoIRPFDinerario(BonusDto bonus, AtrasoDto atraso)
        {
            decimal dtoIRPF = 0;
            decimal porcentajeIRPF = 0;

            // Without a Ficha the percentage stays 0, so the withholding is 0, yet a line with
            // deduccion 0 is still appended.
            if (bonus.Ficha != null)
                porcentajeIRPF = RepositoryFactory.GetById<Ficha>(bonus.Ficha.Id).DatosIrpf.PorcentajeAplicado;

            // Example: IRPFDinerario 1234.56 at 15 gives 185.184 before Redondear.
            dtoIRPF = (atraso.IRPFDinerario * porcentajeIRPF / 100).Redondear();

            // The line's code and description come from the configured employee IRPF deduction
            // concept.
            ConceptoSalarial conceptoIrpf = ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.DeduccionIRPFTrabajador);

               // As the arrears' IRPF line: the base in importe and the withheld amount in deduccion,
               // so the receipt deducts it and the saved bonus reads it back.
               Concepto irpfNomina = NominasFactory.CrearConceptoSalarialNomina(
                  codigo: conceptoIrpf.Codigo.ToString(),
                  descripcion: conceptoIrpf.Descripcion,
                  cantidad: porcentajeIRPF,
                  devengo: 0,
                  deduccion: dtoIRPF,
                  importe: atraso.IRPFDinerario,
                  isPorcentaje: true,
                  isHoraExtra: false, distribucionPagaExtra: null, claveCalculo: null);

            var result = irpfNomina.ProjectedAs<ConceptoSalarialNominaDto>(TypeAdapter);

            ((Sueldo)atraso.Calculo).Conceptos.Add(irpfNomina);

            return dtoIRPF;
        }

        /// <summary>
        /// Builds the employer Social Security cost of the arrears. For each employer contribution
        /// type found on the original Nomina, it applies that payslip's percentage to the arrears'
        /// bases, appends a contribution line to atraso.Calculo and adds the rounded amount. Types
        /// absent from the Nomina contribute nothing.
        /// </summary>
        private decimal GetCosteEmpresaSegSocial(Nomina nomina, AtrasoDto atraso)
        {
            decimal result = 0;
            decimal importeCotization = 0;
            decimal importeLiquidacion = 0;

            // Codes are compared as the string of the enum's integer value; if the Nomina holds
            // two lines with one code, only the first is used.
            ConceptoAportacionEmpresa aportacion = nomina.AportacionesEmpresa.Where(x => x.Codigo == ((int)ConceptosNominaEnum.AportacionBCCEmpresa).ToString()).FirstOrDefault();
            if (aportacion != null)
            {
                //Contingencias Comunes
                importeCotization = atraso.BCCAlta + atraso.BCCIT;
                // Example: BCCAlta 2000 plus BCCIT 500 at 23.6 gives 590.00.
                importeLiquidacion =(importeCotization * aportacion.Porcentaje / 100).Redondear();

                // This line is created with the enum's default type, while the lines on
                // professional bases are tagged PorcentajeBCP and the MEI line PorcentajeBCC.
                Concepto aportacionNomina = NominasFactory.CrearAportacionEmpresa(
                    codigo: aportacion.Codigo,
                    descripcion: aportacion.Descripcion,
                    basecalculo: importeCotization,
                    porcentaje: aportacion.Porcentaje,
                    aportacion: importeLiquidacion,
                    isPorcentaje: true,
                    isHoraExtra: false, tipo: default(TipoConceptoEnum));

                ((Sueldo)atraso.Calculo).Conceptos.Add(aportacionNomina);

                result += importeLiquidacion;
            }

            // The IT contribution uses the professional-contingency bases, BCPAlta plus BCPIT.
            aportacion = nomina.AportacionesEmpresa.Where(x => x.Codigo == ((int)ConceptosNominaEnum.AportacionITEmpresa).ToString()).FirstOrDefault();
            if (aportacion != null)
            {
                importeCotization = atraso.BCPAlta + atraso.BCPIT;
                importeLiquidacion = (importeCotization * aportacion.Porcentaje / 100).Redondear();

                Concepto aportacionNomina = NominasFactory.CrearAportacionEmpresa(
                    codigo: aportacion.Codigo,
                    descripcion: aportacion.Descripcion,
                    basecalculo: importeCotization,
                    porcentaje: aportacion.Porcentaje,
                    aportacion: importeLiquidacion,
                    isPorcentaje: true,
                    isHoraExtra: false, tipo: TipoConceptoEnum.PorcentajeBCP);

                ((Sueldo)atraso.Calculo).Conceptos.Add(aportacionNomina);

                result += importeLiquidacion;
            }

            // Disability and death (IMS), on the professional-contingency bases as the payslip takes it.
            aportacion = nomina.AportacionesEmpresa.Where(x => x.Codigo == ((int)ConceptosNominaEnum.AportacionIMSEmpresa).ToString()).FirstOrDefault();
            // Same arguments as the other blocks, passed by position: base, percentage, amount,
            // isPorcentaje true, isHoraExtra false, type PorcentajeBCP.
            if (aportacion != null)
            {
                importeCotization = atraso.BCPAlta + atraso.BCPIT;
                importeLiquidacion = (importeCotization * aportacion.Porcentaje / 100).Redondear();
                ((Sueldo)atraso.Calculo).Conceptos.Add(NominasFactory.CrearAportacionEmpresa(aportacion.Codigo, aportacion.Descripcion, importeCotization, aportacion.Porcentaje,
                    importeLiquidacion, true, false, TipoConceptoEnum.PorcentajeBCP));
                result += importeLiquidacion;
            }

            // Unemployment, and the FGS and FP blocks that follow, repeat the same pattern on
            // BCPAlta plus BCPIT, each tagged PorcentajeBCP.
            aportacion = nomina.AportacionesEmpresa.Where(x => x.Codigo == ((int)ConceptosNominaEnum.AportacionDesempleoEmpresa).ToString()).FirstOrDefault();
            if (aportacion != null)
            {
                importeCotization = atraso.BCPAlta + atraso.BCPIT;
                importeLiquidacion = (importeCotization * aportacion.Porcentaje / 100).Redondear();

                Concepto aportacionNomina = NominasFactory.CrearAportacionEmpresa(
                    codigo: aportacion.Codigo,
                    descripcion: aportacion.Descripcion,
                    basecalculo: importeCotization,
                    porcentaje: aportacion.Porcentaje,
                    aportacion: importeLiquidacion,
                    isPorcentaje: true,
                    isHoraExtra: false, tipo: TipoConceptoEnum.PorcentajeBCP);

                ((Sueldo)atraso.Calculo).Conceptos.Add(aportacionNomina);

                result += importeLiquidacion;
            }

            //FGS
            aportacion = nomina.AportacionesEmpresa.Where(x => x.Codigo == ((int)ConceptosNominaEnum.AportacionFogasaEmpresa).ToString()).FirstOrDefault();
            if (aportacion != null)
            {
                importeCotization = atraso.BCPAlta + atraso.BCPIT;
                importeLiquidacion = (importeCotization * aportacion.Porcentaje / 100).Redondear();

                Concepto aportacionNomina = NominasFactory.CrearAportacionEmpresa(
                    codigo: aportacion.Codigo,
                    descripcion: aportacion.Descripcion,
                    basecalculo: importeCotization,
                    porcentaje: aportacion.Porcentaje,
                    aportacion: importeLiquidacion,
                    isPorcentaje: true,
                    isHoraExtra: false, tipo: TipoConceptoEnum.PorcentajeBCP);

                ((Sueldo)atraso.Calculo).Conceptos.Add(aportacionNomina);

                result += importeLiquidacion;
            }

            //Formación Profesional(FP)
            aportacion = nomina.AportacionesEmpresa.Where(x => x.Codigo == ((int)ConceptosNominaEnum.AportacionFormacionProfesionalEmpresa).ToString()).FirstOrDefault();
            if (aportacion != null)
            {
                importeCotization = atraso.BCPAlta + atraso.BCPIT;
                importeLiquidacion = (importeCotization * aportacion.Porcentaje / 100).Redondear();

                Concepto aportacionNomina = NominasFactory.CrearAportacionEmpresa(
                    codigo: aportacion.Codigo,
                    descripcion: aportacion.Descripcion,
                    basecalculo: importeCotization,
                    porcentaje: aportacion.Porcentaje,
                    aportacion: importeLiquidacion,
                    isPorcentaje: true,
                    isHoraExtra: false, tipo: TipoConceptoEnum.PorcentajeBCP);

                ((Sueldo)atraso.Calculo).Conceptos.Add(aportacionNomina);

                result += importeLiquidacion;
            }

            //Mecanismo Equidad, on the common-contingency bases as the payslip takes it
            aportacion = nomina.AportacionesEmpresa.Where(x => x.Codigo == ((int)ConceptosNominaEnum.AportacionEmpresaMEI).ToString()).FirstOrDefault();
            if (aportacion != null)
            {
                // Unlike the five blocks before it, this one goes back to the common-contingency
                // bases.
                importeCotization = atraso.BCCAlta + atraso.BCCIT;
                importeLiquidacion = (importeCotization * aportacion.Porcentaje / 100).Redondear();

                Concepto aportacionNomina = NominasFactory.CrearAportacionEmpresa(
                    codigo: aportacion.Codigo,
                    descripcion: aportacion.Descripcion,
                    basecalculo: importeCotization,
                    porcentaje: aportacion.Porcentaje,
                    aportacion: importeLiquidacion,
                    isPorcentaje: true,
                    isHoraExtra: false, tipo: TipoConceptoEnum.PorcentajeBCC);

                ((Sueldo)atraso.Calculo).Conceptos.Add(aportacionNomina);

                result += importeLiquidacion;
            }

            // The employer's solidarity (617-619): the lines GetDtoCC built on the bonus's part above the maximum base.
            result += atraso.Calculo.AportacionesEmpresa.Where(x => x.Codigo == ((int)ConceptosNominaEnum.AportacionEmpresaCAST1).ToString() ||
                x.Codigo == ((int)ConceptosNominaEnum.AportacionEmpresaCAST2).ToString() || x.Codigo == ((int)ConceptosNominaEnum.AportacionEmpresaCAST3).ToString()).Sum(x => x.Aportacion);

            // The solidarity sum reads only lines already present in
            // atraso.Calculo.AportacionesEmpresa. If none are there it adds 0, so they must be in
            // place before this call.
            return result;
        }

        /// <summary>
        /// Recomputes the Social Security bonuses for the arrears. It runs a new payroll
        /// calculation for the Nomina's worker and period, carrying the arrears' contributable
        /// gross, and aligns its salary concepts with the Nomina. That calculation then writes the
        /// bonuses into atraso.Calculo, and their sum is returned.
        /// </summary>
        private decimal GetBonificacionSegSocial(Nomina nomina, AtrasoDto atraso)
        {
            decimal result;
            // atraso.Calculo's bonuses are replaced by an empty list first. A repeat call
            // therefore does not pile up, and a Nomina with no bonuses leaves the list empty and
            // returns 0.
            var importeBonificaciones = 0M;
            ((Sueldo)atraso.Calculo).Bonificaciones = new List<BonificacionNomina>();

            // Nomina.Bonificaciones must be non-null.
            if (nomina.Bonificaciones.Count > 0)
            {
                // Uses the Nomina's worker, dates, Ficha and that Ficha's work centre; every other
                // option is passed as false or null.
                CalculoNominaBase calculoNomina = CalculoNominasService.CrearCalculoNomina(nomina.Trabajador, nomina.FechaInicio, nomina.FechaFin,
                nomina.Ficha, nomina.Ficha.DatosIdentificacion.CentroTrabajo, false, false, false, null, false, false, false, null, null,
                null, null, false);
                // Set before GenerarNomina so the generated payroll works from the arrears'
                // contributable gross.
                calculoNomina.BrutoCotizableAtraso = atraso.BrutoCotizableAtraso;
                calculoNomina.GenerarNomina(false);

                // Removals are collected and applied after the loop; removing inside the foreach
                // would modify the collection being enumerated.
                List<ConceptoSalarialTrabajador> conceptoSalarialesTrabajadoresEliminar = new List<ConceptoSalarialTrabajador>();
                foreach (var conceptoSalarialTrabajador in calculoNomina.ConceptosSalarialesTrabajador)
                {
                    // Matches by Codigo, taking the first Nomina concept with that code.
                    var conceptoSalarialNomina = nomina.ConceptosSalariales.Where(x => x.Codigo == conceptoSalarialTrabajador.Codigo).FirstOrDefault();

                    if (conceptoSalarialNomina != null)
                    {
                        //Aplicar la reduccion salarial
                        if (nomina.Ficha.DatosConceptosSalariales.PorcentajeReduccionSalarios == null)
                        {
                            // With no reduction percentage, the generated concept takes the
                            // Nomina's importe as its informed amount.
                            if (conceptoSalarialTrabajador.ImporteInformado != conceptoSalarialNomina.Importe)
                            {
                                conceptoSalarialTrabajador.ImporteInformado = conceptoSalarialNomina.Importe;
                            }
                        }
                        else
                        {
                            // With a reduction percentage, e.g. a Nomina importe of 1000 at 80,
                            // the expected amount is 800. The concept is updated only when its
                            // Importe differs from that and it is not excluded from the reduction
                            // for the worker or for worker and centre.
                            if ((conceptoSalarialTrabajador.Importe != (conceptoSalarialNomina.Importe * nomina.Ficha.DatosConceptosSalariales.PorcentajeReduccionSalarios / 100))
                                && (conceptoSalarialTrabajador.ExcluidoReduccionSalarialTrabajador != true && conceptoSalarialTrabajador.ExcluidoReduccionSalarialTrabajadorOrCentro != true))
                            {
                                conceptoSalarialTrabajador.ImporteInformado = conceptoSalarialNomina.Importe;
                                conceptoSalarialTrabajador.ImporteReducido = (conceptoSalarialNomina.Importe * nomina.Ficha.DatosConceptosSalariales.PorcentajeReduccionSalarios / 100);
                            }
                        }
                    }
                    else
                    {
                        // Concepts the calculation generated that the Nomina did not carry are
                        // dropped, so only paid concepts feed the bonuses.
                        conceptoSalarialesTrabajadoresEliminar.Add(conceptoSalarialTrabajador);
                    }
                }
                //Eliminar 
                foreach (var conceptoTrab in conceptoSalarialesTrabajadoresEliminar)
                    calculoNomina.ConceptosSalarialesTrabajador.Remove(conceptoTrab);

                if (calculoNomina.Bonificaciones != null)
                {
                    // Bonuses with importe 0 are removed before the final calculation.
                    var bonificacionesEliminar = calculoNomina.Bonificaciones.Where(x=> x.Importe == 0).ToList();
                    foreach (var bonifTrab in bonificacionesEliminar)
                        calculoNomina.Bonificaciones.Remove(bonifTrab);
                }

                // Writes the resulting bonuses into atraso.Calculo's Bonificaciones, the list
                // reset above.
                calculoNomina.CalcularBonificaciones((Sueldo)atraso.Calculo);

                // A null list after the calculation counts as 0.
                importeBonificaciones = ((Sueldo)atraso.Calculo).Bonificaciones != null ? ((Sueldo)atraso.Calculo).Bonificaciones.ToList().Sum(x => x.Importe) : 0;
                result = importeBonificaciones;
            }
            else
            {
                result = importeBonificaciones;
            }

            return result;
        }
   }
}
