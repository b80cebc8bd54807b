using Ralrolio.Core.Application.Dto.Base;
using System;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Listados
{
    public class CotizacionTrabajadorListadoDto : BaseDto
    {
        #region Properties

        /// <summary>
        /// Periodo de cotizacion.
        /// </summary>
        /// <value>Необходимый период расчета.</value>
        public DateTime Periodo { get; set; }

        /// <summary>
        /// Dias de cotizacion devengados en el periodo.
        /// </summary>
        /// <value>Фактически отработанные дни за расчитываемый период.</value>
        public decimal DiasDevengados { get; set; }

        /// <summary>
        /// Días de cotización por contingencias comunes: se calculará restando
        /// a los días devengados de la columna anterior, los días de situación de desempleo, 
        /// los días de baja por accidente de trabajo y enfermedad profesional, 
        /// los días de IT por enfermedad común o accidente no laboral y los días 
        /// de baja por maternidad.
        /// </summary>
        /// <value>Дни, подтвержденные взносами в общие случаи: получается вычитанием 
        /// из отработанных дней. В случае безработицы, учета больничных по случаю профессионального 
        /// несчастья и проффесиональн.болезни,нетрудоспособности по случаю несчастья и 
        /// обычной болезни и больничных по поводу материнства.</value>
        public decimal DiasCotizados { get; set; }

        /// <summary>
        /// Dias de incapacidad temporal por enfermedad común y accidente no laboral.
        /// </summary>
        /// <value>Дни временной нетрудоспособности по причине обыкновенной болезни и несчастного случая социального характера.</value>
        public decimal DiasIT { get; set; }

        /// <summary>
        /// Dias de incapacidad temporal por enfermedad común.
        /// </summary>
        /// <value>Дни временной нетрудоспособности по причине обыкновенной болезни.</value>
        public decimal DiasEnfermedad { get; set; }

        /// <summary>
        /// Dias de incapacidad temporal por accidente no laboral.
        /// </summary>
        /// <value>Дни временной нетрудоспособности по причине несчастного случая социального характера.</value>
        public decimal DiasAccidente { get; set; }

        /// <summary>
        /// Dias de prestación por maternidad.
        /// </summary>
        /// <value>Дни пособия по материнству.</value>
        public decimal DiasMaternidad { get; set; }

        /// <summary>
        /// Dias de incapacidad temporal por riesgo por embarazo.
        /// </summary>
        /// <value>Дни временной нетрудоспособности из-за проблем связанных с беременностью.</value>
        public decimal DiasRiesgoEmbarazo { get; set; }

        /// <summary>
        /// Dias de regularización de bases por pase de empleo total a empleo parcial.
        /// </summary>
        /// <value>Дни регуляризации базы взосов связанны с переходом с полного рабочего дня на частичную</value>
        public decimal DiasRegularizacionEmpleoParcial { get; set; }

        /// <summary>
        /// Dias de regularización de bases por pase de empleo parcial a empleo total.
        /// </summary>
        /// <value>Дни регуляризации базы взосов связанны с переходом с частичной занятости на полный рабочий день</value>
        public decimal DiasRegularizacionEmpleoTotal { get; set; }

        /// <summary>
        /// Días de cotización por periodos de salario de tramitación.
        /// </summary>
        /// <value>Дни взноса за периоды комбинирования заработной платы.</value>
        public decimal DiasSalarioTramitacion { get; set; }

        /// <summary>
        /// Base de la cotizacion con el tipo general de seguridad social y desempleo
        /// (se excluyen, si hubiera, los días de SMI, ETT, SMI+ETT y compensaciones vacaciones)
        /// </summary>
        /// <value>База взносов, ставка соц.безопасности.</value>
        public decimal BaseSeguridadSocial { get; set; }
        /// <summary>
        /// Base de la cotización con el tipo general de accidentes
        /// (se excluyen, si hubiera, los días de SMI, ETT, SMI+ETT y compensaciones vacaciones)
        /// </summary>
        /// <value>База взносов, ставка несчастных случаев.</value>
        public decimal BaseAccidentes { get; set; }
        /// <summary>
        /// Base de para el cálculo de incapacidad temporal por enfermedad o no laboral.
        /// </summary>
        /// <value>База для расчета взносов за по болезни.</value>
        public decimal BaseITSeguridadSocial { get; set; }
        /// <summary>
        /// Base de para el cálculo de incapacidad temporal por accidente laboral.
        /// </summary>
        /// <value>База для расчета взносов за по несчастному случаю.</value>
        public decimal BaseITAccidentes { get; set; }
        /// <summary>
        /// Base de empresa por horas extra.
        /// </summary>
        /// <value>База для расчета взносов за сверхурочные работы.</value>
        public decimal BaseHorasExtras { get; set; }
        /// <summary>
        /// Base de empresa por horas extra estructurales.
        /// </summary>
        public decimal BaseHorasExtrasEstructurales { get; set; }
        /// <summary>
        /// Base de vacaciones para el cálculo de incapacidad temporal por enfermedad o accidente laboral.
        /// </summary>
        /// <value>База для расчета взносов за отпуск для социального обеспечения по болезни.</value> 
        public decimal BaseSeguridadSocialVacaciones { get; set; }
        /// <summary>
        /// Base de vacaciones para el cálculo de incapacidad temporal por accidente laboral.
        /// </summary>
        /// <value>База для расчета взносов за отпуск для социального обеспечения по несчастному случаю.</value>
        public decimal BaseAccidenteTrabajoVacaciones { get; set; }
        /// <summary>
        /// Importe de bonificación u otros beneficios abonados directamente por SEPE 
        /// (cód. de conceptos 651,655 ó 751).
        /// </summary>
        /// <value>Сумма бонификации или других льгот выплачиваемых напрямую SEPE.</value>
        public decimal ImporteBonificacion1 { get; set; }
        /// <summary>
        /// Importe de los beneficios de bonificaciones por contratación.
        /// </summary>
        /// <value>Сумма бонификаций за принятие на работу.</value>
        public decimal ImporteBonificacion2 { get; set; }
        /// <summary>
        /// Importe de los beneficios de transformación de contratos en indefinido.
        /// </summary>
        /// <value>Бонификации за трансформацию контрактов на неопределённый срок.</value>
        public decimal ImporteBonificacion3 { get; set; }
        /// <summary>
        /// Importe de la cotización adicional por horas extraordinarias.
        /// </summary>
        /// <value>Дополнительная сумма за сверхурочные работы.</value>
        public decimal ImporteBonificacion4 { get; set; }
        /// <summary>
        /// Importe de las aportaciones para personal no laboral.
        /// </summary>
        /// <value>Взносы для не трудоустроенных рабочих.</value>
        public decimal ImporteBonificacion5 { get; set; }
        /// <summary>
        /// Base reguladora del subsidio en caso de riesgo por enfermedad o accidente no laboral.
        /// </summary>
        /// <value>Регулирующая база пользования службами социального обеспечения в случае болезни или несчастного случая социального характера</value>
        public decimal BaseReguladoraDiariaEnfermedad { get; set; }
        /// <summary>
        /// Base reguladora diaria del subsidio en caso de accidente.
        /// </summary>
        public decimal BaseReguladoraDiariaAccidentes { get; set; }
        /// <summary>
        /// Base reguladora diaria por horas extra.
        /// </summary>
        public decimal BaseReguladoraDiariaHorasExtra { get; set; }

        #endregion
    }
}
