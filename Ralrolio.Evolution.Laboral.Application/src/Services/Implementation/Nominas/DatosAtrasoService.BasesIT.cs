namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Nominas
{
    using System.Collections.Generic;
#if !SILVERLIGHT
    using System.ComponentModel.DataAnnotations;
#endif
#if !SILVERLIGHT
    using System.ServiceModel;
#else
using System.ServiceModel.DomainServices.Server;
#endif
    using FluentValidation;
#if !SILVERLIGHT
#endif
using Ralrolio.Core.Application.Interfaces;
    using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
    using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
    using Ralrolio.Core.Infraestructure.Validation;
    using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
    using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Nominas;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
    using Domain.Entities.Empresas.Convenios;
    using Domain.Entities.Trabajadores.ConceptosSalariales;
    using Domain.Factories.Nominas;
    using Domain.Calculos;
    using Ralrolio.Core.Infraestructure.Utils;
    using System.Linq;
    using Domain.Entities.Contratos;
    using Ralrolio.Core.Application.Dto;

    public partial class DatosAtrasoService : ComplementariaService<DatosAtraso, DatosAtrasoDto>, IDatosAtrasoService
    {
        #region Operacion Calcular Segunda Periodo (Incluye calculo de Gratificacion Segunda Periodo)

        /// <summary>
        /// Obtiene la Base De Cotizacion Atrasos anteriores - Contingencias Comunes para la IT
        /// </summary>
        /// <param name="nominaOriginal">Nomina</param>
        /// <returns>importe GetBaseReguladoraAtrasosAnteriores - importe Concepto atraso</returns>
        private decimal GetBCCIT(CalculoNominaBase calculo, Nomina nominaOriginal, DatosAtrasoDto datosAtraso)
        {
            decimal importe = 0;

            //Obtenemos la cantidad de dias cotizados - dias cotizados de alta - dias de ere cotizados
            decimal diasAtrasoCC = calculo.DiasBajaCotizadosIT > 0 ?
                calculo.DiasCotizados - calculo.DiasCotizadosAlta - calculo.DiasEreCotizados : 0;

            //Si la cantidad es distinto de cero, sacamos la base para poder sacar el importe total
            if (diasAtrasoCC > 0)
            {
                decimal importeBCC = 0;

                #region Base Atrasos 

                if (calculo.Nomina != null)
                {
                    if (((Sueldo)calculo.Nomina).DatosCalculoNomina.ImportesPeriodoIT != null &&
                        ((Sueldo)calculo.Nomina).DatosCalculoNomina.ImportesPeriodoIT.Count > 0)
                    {
                        {
                            decimal baseCC; 

                            IList<Sueldo> nominasCalculoAtrasos = new List<Sueldo>();
                            nominasCalculoAtrasos.Add((Sueldo)nominaOriginal);

                            foreach (DatosCalculoPeriodosIT importePeriodo in ((Sueldo)calculo.Nomina).DatosCalculoNomina.ImportesPeriodoIT)
                            {
                                baseCC = GetBaseReguladoraAtrasosAnterioresCCIT(
                                    calculo, datosAtraso, ((Sueldo)calculo.Nomina).DatosCalculoNomina.Variaciones.OfType<VariacionPeriodoIT>().FirstOrDefault(p => p.Id == importePeriodo.Id));

                                //importeBCC = (baseCC - importe Concepto atraso) * dias de baja del periodo
                                importeBCC += (baseCC - importePeriodo.BRDCC) * importePeriodo.DiasBaja;
                            }
                        }

                        //Calculo del importe atraso a 2 decimales
                        importe = importeBCC;
                    }
                }

                #endregion
            }

            importe = importe < 0 ? 0 : importe;

            return importe.Redondear();
        }

        /// <summary>
        /// Obtiene la Base De Cotizacion Atrasos anteriores - Contingencias Profesionales para la IT
        /// </summary>
        private decimal GetBCPIT(CalculoNominaBase calculo, Nomina nominaOriginal, DatosAtrasoDto datosAtraso)
        {
            decimal importe = 0;

            //Obtenemos la cantidad de dias cotizados - dias cotizados de alta - dias de ere cotizados
            decimal diasAtraso = calculo.DiasBajaCotizadosIT > 0 ?
                calculo.DiasCotizados - calculo.DiasCotizadosAlta - calculo.DiasEreCotizados : 0;

            //Si la cantidad es distinto de cero, sacamos la base para poder sacar el importe total
            if (diasAtraso > 0)
            {
                decimal importeBCP = 0;

                #region Base Atrasos 

                if (calculo.Nomina != null)
                {
                    if (((Sueldo)calculo.Nomina).DatosCalculoNomina.ImportesPeriodoIT != null &&
                        ((Sueldo)calculo.Nomina).DatosCalculoNomina.ImportesPeriodoIT.Count > 0)
                    {
                        {
                            decimal baseCP; 

                            IList<Sueldo> nominasCalculoAtrasos = new List<Sueldo>();
                            nominasCalculoAtrasos.Add((Sueldo)nominaOriginal);

                            foreach (DatosCalculoPeriodosIT importePeriodo in ((Sueldo)calculo.Nomina).DatosCalculoNomina.ImportesPeriodoIT)
                            {
                                baseCP = GetBaseReguladoraAtrasosAnterioresCPIT(
                                    calculo, datosAtraso, ((Sueldo)calculo.Nomina).DatosCalculoNomina.Variaciones.OfType<VariacionPeriodoIT>().FirstOrDefault(p => p.Id == importePeriodo.Id));

                                //importeBCP = (baseCP - importe Concepto atraso) * dias de baja del periodo
                                importeBCP = importeBCP + (baseCP - importePeriodo.BRDCP) * importePeriodo.DiasBaja;
                            }
                        }

                        //Calculo del importe atraso a 2 decimales
                        importe = importeBCP;
                    }
                }

                #endregion
            }

            importe = importe < 0 ? 0 : importe;

            return importe.Redondear();
        }

        /// <summary>
        /// Calcula la prestacion de garantia de IT
        /// </summary>
        /// <param name="calculo">Calculo</param>
        private void CalcularPrestacionGarantiaIT(CalculoNominaBase calculo, DatosAtrasoDto datosAtraso, Nomina nominaOriginal, AtrasoDto atraso)
        {
            decimal diasAtrasoIT = calculo.DiasBajaCotizadosIT > 0 ?
                calculo.DiasCotizados - calculo.DiasCotizadosAlta : 0;

            if (diasAtrasoIT > 0)
            {
                decimal importeBaseReguladoraCC = 0;
                decimal importeBaseReguladoraCP = 0;

                #region Base Atrasos

                if (calculo.Nomina != null)
                {
                    if (((Sueldo)calculo.Nomina).DatosCalculoNomina.ImportesPeriodoIT != null &&
                        ((Sueldo)calculo.Nomina).DatosCalculoNomina.ImportesPeriodoIT.Count > 0)
                    {
                        foreach (DatosCalculoPeriodosIT importePeriodo in ((Sueldo)calculo.Nomina).DatosCalculoNomina.ImportesPeriodoIT)
                        {
                            importeBaseReguladoraCC += GetBaseReguladoraAtrasosAnterioresCCIT(
                                calculo, datosAtraso, ((Sueldo)calculo.Nomina).DatosCalculoNomina.Variaciones.OfType<VariacionPeriodoIT>().FirstOrDefault(p => p.Id == importePeriodo.Id));

                            importeBaseReguladoraCP += GetBaseReguladoraAtrasosAnterioresCPIT(
                                calculo, datosAtraso, ((Sueldo)calculo.Nomina).DatosCalculoNomina.Variaciones.OfType<VariacionPeriodoIT>().FirstOrDefault(p => p.Id == importePeriodo.Id));
                        }
                    }
                }

                #endregion

                if (calculo.CalculoPrestacionesIT != null)
                {
                    if (importeBaseReguladoraCC > 0 || importeBaseReguladoraCP > 0)
                        calculo.CalculoPrestacionesIT.CalcularImportes(importeBaseReguladoraCC, importeBaseReguladoraCP);
                }

                #region Ajustes Contra Conceptos Nomina de Origen - CasoIT-18450
                if (calculo.CalculoPrestacionesIT != null)
                foreach (var concepto in ((Sueldo)atraso.Calculo).Conceptos )
                {
                    decimal sum =  nominaOriginal.ConceptosSalariales.Where(x => x.Codigo == concepto.Codigo).Sum(x => x.Devengo);

                    if ("46" == concepto.Codigo)
                    {
                        ((ConceptoSalarialNomina)concepto).Devengo = calculo.CalculoPrestacionesIT.ImportePrestacionEnfermedadComun.Redondear() - sum;
                        ((ConceptoSalarialNomina)concepto).Importe = ((ConceptoSalarialNomina)concepto).Devengo;
                        ((ConceptoSalarialNomina)concepto).Cantidad = calculo.CalculoPrestacionesIT.CantidadDiasPrestacionEnfermedadComun;

                        ((ConceptoSalarialNomina)concepto).Devengo = ((ConceptoSalarialNomina)concepto).Devengo > 0 ? ((ConceptoSalarialNomina)concepto).Devengo : 0;
                        ((ConceptoSalarialNomina)concepto).Importe = ((ConceptoSalarialNomina)concepto).Devengo;
                    }
                    else if ("47" == concepto.Codigo)
                    {
                        ((ConceptoSalarialNomina)concepto).Devengo = calculo.CalculoPrestacionesIT.ImporteIndemnizacionAccidenteLaboral.Redondear() - sum;
                        ((ConceptoSalarialNomina)concepto).Importe = ((ConceptoSalarialNomina)concepto).Devengo;
                        ((ConceptoSalarialNomina)concepto).Cantidad = calculo.CalculoPrestacionesIT.CantidadDiasIndemnizacionAccidentelaboral;

                        ((ConceptoSalarialNomina)concepto).Devengo = ((ConceptoSalarialNomina)concepto).Devengo > 0 ? ((ConceptoSalarialNomina)concepto).Devengo : 0;
                        ((ConceptoSalarialNomina)concepto).Importe = ((ConceptoSalarialNomina)concepto).Devengo;
                    }
                    else if ("48" == concepto.Codigo)
                    {
                        ((ConceptoSalarialNomina)concepto).Devengo = calculo.CalculoPrestacionesIT.ImporteIndemnizacionEnfermedadINSS.Redondear() - sum;
                        ((ConceptoSalarialNomina)concepto).Importe = ((ConceptoSalarialNomina)concepto).Devengo;
                        ((ConceptoSalarialNomina)concepto).Cantidad = calculo.CalculoPrestacionesIT.CantidadDiasIndemnizacionEnfermedadINSS;

                        ((ConceptoSalarialNomina)concepto).Devengo = ((ConceptoSalarialNomina)concepto).Devengo > 0 ? ((ConceptoSalarialNomina)concepto).Devengo : 0;
                        ((ConceptoSalarialNomina)concepto).Importe = ((ConceptoSalarialNomina)concepto).Devengo;
                    }                    
                    else if ("50" == concepto.Codigo)
                    {
                        ((ConceptoSalarialNomina)concepto).Devengo = calculo.CalculoPrestacionesIT.ImporteGarantiaEnfermedadComun.Redondear() - sum;
                        ((ConceptoSalarialNomina)concepto).Importe = ((ConceptoSalarialNomina)concepto).Devengo;
                        ((ConceptoSalarialNomina)concepto).Cantidad = calculo.CalculoPrestacionesIT.CantidadDiasGarantiaEnfermedadComun;

                        ((ConceptoSalarialNomina)concepto).Devengo = ((ConceptoSalarialNomina)concepto).Devengo > 0 ? ((ConceptoSalarialNomina)concepto).Devengo : 0;
                        ((ConceptoSalarialNomina)concepto).Importe = ((ConceptoSalarialNomina)concepto).Devengo;
                    }
                    else if ("51" == concepto.Codigo)
                    {
                        ((ConceptoSalarialNomina)concepto).Devengo = calculo.CalculoPrestacionesIT.ImporteGarantiasAccidenteLaboral.Redondear() - sum;
                        ((ConceptoSalarialNomina)concepto).Importe = ((ConceptoSalarialNomina)concepto).Devengo;
                        ((ConceptoSalarialNomina)concepto).Cantidad = calculo.CalculoPrestacionesIT.CantidadDiasGarantiaAccidentelaboral;

                        ((ConceptoSalarialNomina)concepto).Devengo = ((ConceptoSalarialNomina)concepto).Devengo > 0 ? ((ConceptoSalarialNomina)concepto).Devengo : 0;
                        ((ConceptoSalarialNomina)concepto).Importe = ((ConceptoSalarialNomina)concepto).Devengo;
                    }
                    else if ("52" == concepto.Codigo)
                    {
                        ((ConceptoSalarialNomina)concepto).Devengo = calculo.CalculoPrestacionesIT.ImporteGarantiasMaternidadPaternidad.Redondear() - sum;
                        ((ConceptoSalarialNomina)concepto).Importe = ((ConceptoSalarialNomina)concepto).Devengo;
                        ((ConceptoSalarialNomina)concepto).Cantidad = calculo.CalculoPrestacionesIT.CantidadDiasGarantiaMaternidadPaternidad;

                        ((ConceptoSalarialNomina)concepto).Devengo = ((ConceptoSalarialNomina)concepto).Devengo > 0 ? ((ConceptoSalarialNomina)concepto).Devengo : 0;
                        ((ConceptoSalarialNomina)concepto).Importe = ((ConceptoSalarialNomina)concepto).Devengo;
                    }
                    else if ("56" == concepto.Codigo)
                    {
                        ((ConceptoSalarialNomina)concepto).Devengo = calculo.CalculoPrestacionesIT.ImporteGarantiasRiesgoEmbarazo.Redondear() - sum;
                        ((ConceptoSalarialNomina)concepto).Importe = ((ConceptoSalarialNomina)concepto).Devengo;
                        ((ConceptoSalarialNomina)concepto).Cantidad = calculo.CalculoPrestacionesIT.CantidadDiasGarantiaRiesgoEmbarazo;

                        ((ConceptoSalarialNomina)concepto).Devengo = ((ConceptoSalarialNomina)concepto).Devengo > 0 ? ((ConceptoSalarialNomina)concepto).Devengo : 0;
                        ((ConceptoSalarialNomina)concepto).Importe = ((ConceptoSalarialNomina)concepto).Devengo;
                    }
                }

                #endregion 

                IList<Atraso> atrasos =  new List<Atraso>();
                ((Sueldo)atraso.Calculo).Ficha = ((Sueldo)nominaOriginal).Ficha;
                atrasos.Add(atraso.Calculo);

                decimal importeBrutoCotizableAtrasoCC = GetImporteBrutoContingenciasComunes(atrasos);
                decimal importeBrutoCotizableAtrasoCP = GetImporteBrutoContingenciasProfesionales(atrasos);
                atraso.BrutoCotizableAtraso = ((importeBrutoCotizableAtrasoCC + importeBrutoCotizableAtrasoCP) / 2).Redondear();
                atraso.BrutoCotizableAtrasoCC = importeBrutoCotizableAtrasoCC;
                atraso.BrutoCotizableAtrasoCP = importeBrutoCotizableAtrasoCP;
            }
        }

        private decimal GetDtoHorasExtra(Nomina nomina, AtrasoDto atraso)
        {
            decimal dtoHorasExtra = 0;

            var conceptoDtoHEN = nomina.ConceptosSalariales.Where(x => x.Codigo == "403").FirstOrDefault();

            if (conceptoDtoHEN != null)
            {
                dtoHorasExtra = (atraso.HorasExtraAtraso * conceptoDtoHEN.Cantidad / 100).Redondear();

                Domain.Entities.Nominas.Concepto newConcepto = NominasFactory.CrearConceptoSalarialNomina(
                    conceptoDtoHEN.Codigo,
                    conceptoDtoHEN.Descripcion,
                    conceptoDtoHEN.Cantidad,
                    atraso.HorasExtraAtraso,
                    0,
                    dtoHorasExtra, true, true);

                ConceptoSalarialNominaDto newConceptoDto =
                    newConcepto.ProjectedAs<ConceptoSalarialNominaDto>(TypeAdapter);


                ((Sueldo)atraso.Calculo).Conceptos.Add(newConcepto);
            }

            return dtoHorasExtra;
        }

        #endregion
    }
}
