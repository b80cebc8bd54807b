/*
 * Estimates a worker's annual social security contributions, personal income tax withholding rate
 * and net pay from a gross salary plus family, age and disability data. GetTarifas reads
 * contribution-group limits through the injected repositories, and CalculateResultado expects one
 * such limit in the simulation's GrupoTarifa. CalculateResultado works in steps: a contribution
 * capped by the group's monthly bounds, net income lowered by work-income reductions, and a
 * taxable base and a sum of personal and family minimums that each go through the same progressive
 * bracket scale. The difference between those two becomes a rate over gross, to which exemption
 * thresholds and a contract-type floor are then applied. The private helpers depend only on their
 * arguments; only GetTarifas touches the repositories.
 */
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Application.Dto.Irpf;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Irpf;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Irpf;
using Unity;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Irpf
{
    public class SimulacionSalarioService : ISimulacionSalarioService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        /// <summary>
        /// Set by the Unity container through the Dependency attribute; GetTarifas queries through
        /// it, so it must be injected before that call.
        /// </summary>
        [Dependency]
        public IRepositoryFactory RepositoryFactory { get; set; }

        /// <summary>
        /// Used only by GetTarifas to project LimiteGrupoTarifa entities into DTOs.
        /// </summary>
        [Dependency]
        public ITypeAdapter TypeAdapter { get; set; }

        /// <summary>
        /// Returns the limits of a single contribution group, the one picked for the regimen
        /// matched below.
        /// </summary>
        public IList<LimiteGrupoTarifaDto> GetTarifas()
        {
            // FirstOrDefault yields the default id when no regimen has this code, and the next
            // query still filters on that value.
            var regimenId = this.RepositoryFactory.GetAll<Regimen>().Where(r => r.CodigoSeguridadSocial.Equals("0111")).Select(r => r.Id).FirstOrDefault();
            // Ordering descending on a boolean puts groups for the current calendar year first; if
            // none matches the year, whichever group the query yields first for the regimen is
            // used. Only that one group's Limites are kept.
            var tarifas = this.RepositoryFactory.GetAll<GrupoTarifa>().Where(gt => gt.Regimen.Id == regimenId).OrderByDescending(gt => gt.Anyo == DateTime.Now.Year).Select(gt => gt.Limites).FirstOrDefault();
            return tarifas.ProjectedAsCollection<Domain.Entities.Maestros.LimiteGrupoTarifa, LimiteGrupoTarifaDto>(TypeAdapter);
        }

        /// <summary>
        /// Runs the whole simulation. For a gross of 24000 with group bounds 1000–4000 per month,
        /// age 30, single and no dependants, it yields contributions 1524, withholding 3152.13, a
        /// rate of about 13.13%, annual net 19323.87 and monthly net about 1610.32.
        /// </summary>
        public ResultadoSimulacionSalarioDto CalculateResultado(SimulacionSalarioDto simulacion)
        {
            // Monthly contribution, annualised on the next line. In the example, 24000 / 12 = 2000
            // lies within the bounds, so 2000 * 0.0635 = 127, times 12 = 1524.
            var cuota_mensual_pagar = this.f_calcuar_cuota_mensual_pagar(simulacion.SueldoBrutoAnual, simulacion.GrupoTarifa);
            var cuota_anual1 = cuota_mensual_pagar * 12;
            var rendimiento_neto = simulacion.SueldoBrutoAnual - cuota_anual1;
            // In the example the net of 22476 is above 13260, so the reduction is 2652.
            var reduccion_rendimiento_neto = this.f_calcular_reduccion_rendimiento_neto(simulacion, rendimiento_neto);

            // Three or more children under 25 add a flat 600 to the reduction.
            if (simulacion.HijosMenores25 > 2)
                reduccion_rendimiento_neto = reduccion_rendimiento_neto + (decimal)600;

            // Taxable base, floored at zero. Example: 24000 - 1524 - 2652 = 19824.
            var Base_Legible = simulacion.SueldoBrutoAnual - cuota_anual1 - reduccion_rendimiento_neto;
            if (Base_Legible < 0)
                Base_Legible = 0;

            var minimo_personal = this.f_calcular_minimo_personal(simulacion.Edad);
            var minimo_descendientes = this.f_calcular_minimo_descendientes(simulacion.HijosMenores25);
            // Descendant minimums are halved unless TieneHijosEnExclusiva is set, in which case
            // the full amount is kept; the same rule applies to the under-3 and
            // disabled-descendant amounts below.
            var minimo_descendientes_final1 = minimo_descendientes / 2;

            if (simulacion.TieneHijosEnExclusiva)
                minimo_descendientes_final1 = minimo_descendientes;

            // Each child under 3 adds 2800 before the halving rule.
            var menores_3_anos = (simulacion.HijosMenores3 * 2800);
            var minimo_descendientes_menores_3_anios = (decimal)menores_3_anos / 2;
            if (simulacion.TieneHijosEnExclusiva)
                minimo_descendientes_menores_3_anios = (decimal)menores_3_anos;

            // Divisor shared by every ascendant amount. It stays 1 when the count is zero or
            // negative, which keeps the divisions below from dividing by zero. Example: two
            // ascendants over 75 split between two contributors give 2 * 2550 / 2 = 2550.
            decimal contri_con_min_ascendientes = 1;
            if(simulacion.ContribuyentesQueAplicanMinimosPorAscendiente > 0)
                contri_con_min_ascendientes = (decimal)simulacion.ContribuyentesQueAplicanMinimosPorAscendiente;

            decimal mayor_65_menor_75 = (decimal)(simulacion.Mayores65Menores75ACargo * 1150) / contri_con_min_ascendientes;
            decimal mayores_75 = ((decimal)simulacion.AscendientesMayores75 * 2550) / contri_con_min_ascendientes;
            decimal ascendientes_menores_65 = (decimal)(simulacion.AscendientesMenores65 * 1150) / contri_con_min_ascendientes;
            // Each descendant with a disability between 33 and 65 adds 3000, and each with more
            // than 65 adds 12000; both go through the halving rule.
            decimal desc_disc_fisica_psiquica = (decimal)(simulacion.DescendientesConDiscapacidadEntre33Y65 * 3000);
            decimal desc_disc_fisica_psiquica_total1 = desc_disc_fisica_psiquica / 2;

            if (simulacion.TieneHijosEnExclusiva)
                desc_disc_fisica_psiquica_total1 = desc_disc_fisica_psiquica;

            decimal desc_disc_fisica_psiquica_mayor_65 = (decimal)(simulacion.DescendientesConDiscapacidadMas65 * 12000);
            decimal desc_disc_fisica_psiquica_mayor_65_total1 = desc_disc_fisica_psiquica_mayor_65 / 2;
            if (simulacion.TieneHijosEnExclusiva)
                desc_disc_fisica_psiquica_mayor_65_total1 = desc_disc_fisica_psiquica_mayor_65;

            decimal asc_disc_fisica_psiquica = (decimal)(simulacion.AscendientesConDiscapacidadEntre33Y65 * 3000) / contri_con_min_ascendientes;
            decimal asc_disc_fisica_psiquica_mayor_65 = (decimal)(simulacion.AscendientesConDiscapacidadMas65 * 12000) / contri_con_min_ascendientes;
            // The taxpayer's own disability adds a fixed 3000 or 12000 here, and the same flags
            // also raise the reduction in f_calcular_reduccion_rendimiento_neto.
            decimal disc_fis_psiq_denias_luto = 0;
            if (simulacion.Discapacidad33A65)
                disc_fis_psiq_denias_luto = 3000;

            decimal disc_fis_psiq_denias_luto_mayor_65 = 0;
            if (simulacion.DiscapacidadMas65OMovilidadReducida)
                disc_fis_psiq_denias_luto_mayor_65 = 12000;

            // Sum of all personal and family minimums. In the example only the 5550 personal
            // minimum applies.
            decimal Minimos = minimo_personal + minimo_descendientes_final1 + minimo_descendientes_menores_3_anios + mayor_65_menor_75 + mayores_75 + ascendientes_menores_65 + desc_disc_fisica_psiquica_total1 + desc_disc_fisica_psiquica_mayor_65_total1 + asc_disc_fisica_psiquica + asc_disc_fisica_psiquica_mayor_65 + disc_fis_psiq_denias_luto + disc_fis_psiq_denias_luto_mayor_65;

            // The tax is the scale applied to the base minus the scale applied to the minimums.
            // Example: 4234.38 - 1082.25 = 3152.13. It can be negative when the minimums exceed
            // the base.
            decimal cuota1 = this.f_calcular_tramos_base_liquidable_2015_2(Base_Legible) - this.f_calcular_tramos_base_liquidable_2015_2(Minimos);

            // A zero SueldoBrutoAnual makes this decimal division throw DivideByZeroException, and
            // the same holds for every later division by gross.
            decimal tipo_retencion = cuota1 / simulacion.SueldoBrutoAnual * 100;
            decimal tipo_retencion_truncado = cuota1 / simulacion.SueldoBrutoAnual * 100;

            decimal cuota_final = (tipo_retencion_truncado / 100) * simulacion.SueldoBrutoAnual;
            int cuota_final_sin_decimales = 0;

            // With cuota_final_sin_decimales at zero, tipo_final2 is just cuota1 as a percentage
            // of gross. Example: 3152.13 / 24000 * 100 = 13.133875.
            decimal tipo_final1 = (cuota_final - (decimal)cuota_final_sin_decimales) / simulacion.SueldoBrutoAnual * 100;
            decimal tipo_final2 = (cuota1 - (decimal)cuota_final_sin_decimales) / simulacion.SueldoBrutoAnual * 100;

            // A negative tax from large minimums becomes a zero rate.
            if (tipo_final2 < 0)
                tipo_final2 = 0;

            decimal tipo_retencion_minimos_tributacion = this.f_calcular_tipo_retencion_minimos_tributacion(simulacion.SituacionFamiliar, simulacion.SueldoBrutoAnual, tipo_final2, simulacion.HijosMenores25);
            decimal cuota_retencion_minimos_tributacion = tipo_retencion_minimos_tributacion / 100 * simulacion.SueldoBrutoAnual;

            decimal cuota_ss_final_ss = cuota_anual1;

            // Turns the rate to zero when gross is at or below the threshold for the family
            // situation and number of children.
            decimal tipo_desc_irpf = this.f_calcular_tipo_retencion_situacion_contribuyente(tipo_final2, simulacion.SituacionFamiliar, simulacion.HijosMenores25, simulacion.SueldoBrutoAnual);

            // An ordinary indefinite contract withholds at least 2%, even when the previous step
            // returned zero for being under the threshold.
            if (simulacion.TipoContratoLaboral == Domain.Enums.Contratos.TipoContratoLaboralEnum.IndefinidoOrdinario && tipo_desc_irpf < 2)
                tipo_desc_irpf = 2;


            if (tipo_desc_irpf < 0)
                tipo_desc_irpf = 0;

            // Withholding amount from the final rate. Example: 13.133875% of 24000 is 3152.13.
            decimal cuota_irpf = tipo_desc_irpf / 100 * simulacion.SueldoBrutoAnual;
            decimal neto_anual = simulacion.SueldoBrutoAnual - cuota_ss_final_ss - cuota_irpf;
            decimal neto_mensual = neto_anual / 12;
            decimal base_cotizacion_ss2 = (simulacion.SueldoBrutoAnual - cuota_irpf) / 14;
            decimal neto_mensual_14_pagas = base_cotizacion_ss2 - cuota_ss_final_ss / 12;

            // Net annual is gross minus the annual contribution and the withholding; the monthly
            // figure spreads it over 12 payments.
            return new ResultadoSimulacionSalarioDto {  CuotasSeguridadSocial = cuota_ss_final_ss, 
                                                        RetencionesIRPF = cuota_irpf,
                                                        SalarioBrutoAnual = simulacion.SueldoBrutoAnual,
                                                        SalarioNetoAnual = neto_anual,
                                                        SalarioNetoMensual12Pagas = neto_mensual,
                                                        TipoRetencion = tipo_desc_irpf
                                                    };
        }



        /// <summary>
        /// Contribution for one month at a fixed 6.35% of the monthly gross, with the monthly gross
        /// held between the group's MinimoMes and MaximoMes. Example: a gross of 6000 gives 500 a
        /// month; with a minimum of 1000 the result is 1000 * 0.0635 = 63.5.
        /// </summary>
        private decimal f_calcuar_cuota_mensual_pagar(decimal bruto_anual, LimiteGrupoTarifaDto categoria_profesional)
        {


            decimal cmp1 = 0;
            if (bruto_anual / 12 < categoria_profesional.MinimoMes)
            {
                cmp1 = categoria_profesional.MinimoMes.Safe() * 0.0635m;
            }
            else if (bruto_anual / 12 > categoria_profesional.MaximoMes)
            {
                cmp1 = categoria_profesional.MaximoMes.Safe() * 0.0635m;
            }
            else
            {
                cmp1 = (bruto_anual / 12) * 0.0635m;
            }

            return cmp1;
        }

        /// <summary>
        /// Work-income reduction in three bands: 4080 below 9180, 2652 above 13260, and a linear
        /// taper between the two. Example: 11180 gives 4080 - 0.35 * 2000 = 3380. The taper meets
        /// 2652 exactly at 13260.
        /// </summary>
        private decimal f_calcular_reduccion_rendimiento_neto(SimulacionSalarioDto simulacion, decimal rendimiento_neto)
        {
            bool prolongacion_vida_laboral = simulacion.ProlongacionVidaLaboral;
            bool movilidad_geografica = simulacion.MovilidadGeografica;
            bool discapacidad_33_65 = simulacion.Discapacidad33A65;
            bool discapacidad_65_o_movilidad_reducida = simulacion.DiscapacidadMas65OMovilidadReducida;

            decimal reduccion_rendimientos_trabajo = 4080;

            if (rendimiento_neto < 9180)
                reduccion_rendimientos_trabajo = 4080;
            else if (rendimiento_neto > 13260)
                reduccion_rendimientos_trabajo = 2652;
            else
                reduccion_rendimientos_trabajo = 4080 - .35m * (rendimiento_neto - 9180);

            decimal reduccion_prolongacion_vida_laboral = 0;
            // Extending working life or geographic mobility each add the band amount once more, so
            // both flags together triple it.
            if (prolongacion_vida_laboral)
                reduccion_prolongacion_vida_laboral = reduccion_rendimientos_trabajo;

            decimal reduccion_movilidad_geografica = 0;
            if (movilidad_geografica)
                reduccion_movilidad_geografica = reduccion_rendimientos_trabajo;

            decimal reduccion_discapacidad_33_65 = 0;
            // Disability adds 3264, or 7242 for more than 65 or reduced mobility; both flags
            // together add both amounts.
            if (discapacidad_33_65)
                reduccion_discapacidad_33_65 = 3264;

            decimal reduccion_discapacidad_mayor_65 = 0;

            if (discapacidad_65_o_movilidad_reducida)
                reduccion_discapacidad_mayor_65 = 7242;

            decimal reduccion_adicional_decendientes = 0;
            decimal reduccion_descendientes_nacidos_2023 = 0;

            return reduccion_rendimientos_trabajo + reduccion_prolongacion_vida_laboral + reduccion_movilidad_geografica + reduccion_discapacidad_33_65 + reduccion_discapacidad_mayor_65 + reduccion_adicional_decendientes + reduccion_descendientes_nacidos_2023;
        }

        /// <summary>
        /// Personal minimum by age: 5550 up to and including 65, 7590 above 75, and 6468 for 66 to
        /// 75.
        /// </summary>
        private decimal f_calcular_minimo_personal(int edad)
        {
            if (edad <= 65)
                return 5550;
            else if (edad > 75)
                return 7590;
            else return 6468;
        }

        /// <summary>
        /// Cumulative descendant minimum: 2400 for one child, 5100 for two, 9100 for three and
        /// 13600 for four, plus 4500 for each child after the fourth. Example: six children give
        /// 13600 + 2 * 4500 = 22600.
        /// </summary>
        private decimal f_calcular_minimo_descendientes(int hijos_menores_25_anos)
        {
            if (hijos_menores_25_anos == 0)
                return 0;
            else if (hijos_menores_25_anos == 1)
                return 2400;
            else if (hijos_menores_25_anos == 2)
                return 5100;
            else if (hijos_menores_25_anos == 3)
                return 9100;
            else if (hijos_menores_25_anos == 4)
                return 13600;
            else
                return 13600 + 4500 * (hijos_menores_25_anos - 4);
        }

        /// <summary>
        /// Progressive scale that sums each bracket's share: 19.5% up to 12450, 24.5% up to 20200,
        /// 30.5% up to 34000, 38% up to 60000 and 46% above that. The fixed amounts are the full
        /// brackets (12450 * 0.195 = 2427.75, 7750 * 0.245 = 1898.75, and so on), so the result is
        /// continuous at each boundary. Example: 19824 gives 2427.75 + 7374 * 0.245 = 4234.38.
        /// </summary>
        private decimal f_calcular_tramos_base_liquidable_2015_2(decimal base_liquidable)
        {
            decimal suplemento1 = 2427.75m;

            if (base_liquidable < 12450)
            {
                suplemento1 = base_liquidable * 0.195m;
            }
            decimal sup1b = 0;
            if (base_liquidable < 12450)
            {
                sup1b = 0;
            }
            else
            {
                if (base_liquidable > 20200)
                {
                    sup1b = 1898.75m;
                }
                else
                {
                    sup1b = (base_liquidable - 12450) * .245m;
                }
            }

            decimal sup1c = 0;
            if (base_liquidable < 20200)
            {
                sup1c = 0;
            }
            else
            {
                if (base_liquidable > 34000)
                {
                    sup1c = 4209m;
                }
                else
                {
                    sup1c = (base_liquidable - 20200) * .305m;
                }
            }
            decimal sup1d = 0;
            if (base_liquidable < 34000)
            {
                sup1d = 0;
            }
            else
            {
                if (base_liquidable > 60000)
                {
                    sup1d = 9880m;
                }
                else
                {
                    sup1d = (base_liquidable - 34000) * .38m;
                }
            }
            decimal sup1e = 0;
            if (base_liquidable < 60000)
            {
                sup1e = 0;
            }
            else
            {
                sup1e = (base_liquidable - 60000) * .46m;
            }
            return suplemento1 + sup1b + sup1c + sup1d + sup1e;
        }

        /// <summary>
        /// Threshold table by family situation and number of children under 25, where two or more
        /// children share a single value. Any situation other than the two married values falls to
        /// the last branch, whose value is zero for no children.
        /// </summary>
        private decimal f_calcular_tramos_situacion_familiar(SituacionFamiliar situacion_familiar, int hijos_menores_25_anos)
        {
            if (situacion_familiar == SituacionFamiliar.CasadoSinConyugeCargo)
            {
                if (hijos_menores_25_anos == 0)
                    return 13335;
                else if (hijos_menores_25_anos == 1)
                    return 14774;
                else
                    return 16952;

            }
            else if (situacion_familiar == SituacionFamiliar.CasadoConyugeCargo)
            {
                if (hijos_menores_25_anos == 0)
                    return 11162;
                else if (hijos_menores_25_anos == 1)
                    return 11888;
                else
                    return 12519;

            }
            else
            {
                if (hijos_menores_25_anos == 0)
                    return 0;
                else if (hijos_menores_25_anos == 1)
                    return 13662;
                else
                    return 15617;

            }


        }

        /// <summary>
        /// The three branches follow the same rule: with no children the rate is returned
        /// unchanged; with one or more children it becomes zero when gross is strictly below the
        /// threshold from f_calcular_tramos_situacion_familiar. Example: married with a dependent
        /// spouse, one child and a gross of 11000 is under 11888, so the result is 0.
        /// </summary>
        private decimal f_calcular_tipo_retencion_minimos_tributacion(SituacionFamiliar situacion_familiar, decimal bruto_anual, decimal tipo_final_retencion_truncado, int hijos_menores_25_anos)
        {
            decimal minimo_excluido_tributacion = this.f_calcular_tramos_situacion_familiar(situacion_familiar, hijos_menores_25_anos);
            if (situacion_familiar == SituacionFamiliar.SolteroViudoDivorciadoSeparado)
            {
                if (hijos_menores_25_anos == 0)
                {
                    return tipo_final_retencion_truncado;
                }
                else if (hijos_menores_25_anos == 1)
                {
                    if (bruto_anual < minimo_excluido_tributacion)
                    {
                        return 0;
                    }
                    else
                    {
                        return tipo_final_retencion_truncado;
                    }
                }
                else
                {
                    if (bruto_anual < minimo_excluido_tributacion)
                    {
                        return 0;
                    }
                    else
                    {
                        return tipo_final_retencion_truncado;
                    }
                }
            }
            else if (situacion_familiar == SituacionFamiliar.CasadoSinConyugeCargo)
            {
                if (hijos_menores_25_anos == 0)
                {
                    return tipo_final_retencion_truncado;
                }
                else if (hijos_menores_25_anos == 1)
                {
                    if (bruto_anual < minimo_excluido_tributacion)
                    {
                        return 0;
                    }
                    else
                    {
                        return tipo_final_retencion_truncado;
                    }
                }
                else
                {
                    if (bruto_anual < minimo_excluido_tributacion)
                    {
                        return 0;
                    }
                    else
                    {
                        return tipo_final_retencion_truncado;
                    }
                }
            }
            else
            {
                if (hijos_menores_25_anos == 0)
                {
                    return tipo_final_retencion_truncado;
                }
                else if (hijos_menores_25_anos == 1)
                {
                    if (bruto_anual < minimo_excluido_tributacion)
                    {
                        return 0;
                    }
                    else
                    {
                        return tipo_final_retencion_truncado;
                    }
                }
                else
                {
                    if (bruto_anual < minimo_excluido_tributacion)
                    {
                        return 0;
                    }
                    else
                    {
                        return tipo_final_retencion_truncado;
                    }
                }
            }


        }

        /// <summary>
        /// Returns zero, from tipo_desc_irpf, when gross is at or below a threshold for the family
        /// situation and number of children (two or more share one threshold); otherwise it returns
        /// the given rate. Single taxpayers with no children, and any other situation value, always
        /// keep the rate. Example: married without a dependent spouse, no children and a gross of
        /// 13696 give 0, while 13697 keeps the rate.
        /// </summary>
        private decimal f_calcular_tipo_retencion_situacion_contribuyente(decimal tipo_retencion, SituacionFamiliar situacion_familiar, int hijos_menores_25_anos, decimal bruto_anual)
        {
            decimal tipo_desc_irpf = 0;
            if (situacion_familiar == SituacionFamiliar.SolteroViudoDivorciadoSeparado)
            {
                if (hijos_menores_25_anos == 0)
                    return tipo_retencion;
                else if (hijos_menores_25_anos == 1)
                {
                    if (bruto_anual <= 14266)
                        return tipo_desc_irpf;
                    else return tipo_retencion;
                }
                else
                {
                    if (bruto_anual <= 15803)
                        return tipo_desc_irpf;
                    else return tipo_retencion;
                }
            }
            else if (situacion_familiar == SituacionFamiliar.CasadoSinConyugeCargo)
            {
                if (hijos_menores_25_anos == 0)
                {
                    if (bruto_anual <= 13696)
                        return tipo_desc_irpf;
                    else return tipo_retencion;
                }
                else if (hijos_menores_25_anos == 1)
                {
                    if (bruto_anual <= 14985)
                        return tipo_desc_irpf;
                    else return tipo_retencion;
                }
                else
                {
                    if (bruto_anual <= 17138)
                        return tipo_desc_irpf;
                    else return tipo_retencion;
                }
            }
            else if (situacion_familiar == SituacionFamiliar.CasadoConyugeCargo)
            {
                if (hijos_menores_25_anos == 0)
                {
                    if (bruto_anual <= 12000)
                        return tipo_desc_irpf;
                    else return tipo_retencion;
                }
                else if (hijos_menores_25_anos == 1)
                {
                    if (bruto_anual <= 12607)
                        return tipo_desc_irpf;
                    else return tipo_retencion;
                }
                else
                {
                    if (bruto_anual <= 13275)
                        return tipo_desc_irpf;
                    else return tipo_retencion;
                }
            }
            else return tipo_retencion;


        }
    }
}
