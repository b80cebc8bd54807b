using Ralrolio.Core.Domain.Entities;
using System;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones.DocumentosINSS
{
    /// <summary>
    /// Datos de Maternidad/Paternidad (según R.D. 297/19)
    /// </summary>
    public class DMP : Entity
    {
        /// <summary>
        /// Cabecera del Segmento DMP (3)
        /// </summary>
        public string CabeceraSegmentoDMP { get; set; }

        /// <summary>
        /// Acción:
        ///	47= Movimiento inicial de Notificación de Paternidad *(sólo obligatorio para Paternidad).
        ///     Campos obligatorios: Fecha Inicio Paternidad, Fecha Finalización de Paternidad;
        ///     Indicativo de Empleado Público (S o N), Tipo de Contrario y Fecha PREVISTA del Parto.
        ///	48= Notificación de Cuidado Menor.
        ///     Campos obligatorios:Fecha Inicio Parcial Permiso, Fecha Finalización Parcial Permiso,
        ///     Indicativo de Empleado Público (S o N), Tipo de Contrato y Fecha PREVISTA del Parto
        /// </summary>
        public AccionINSSEnum Accion { get; set; }

        /// <summary>
        /// Motivo:
        /// 	N= Movimiento Inicial de Notificación de Nacimiento, Adopción o Acogimiento.
        ///     Campos obligatorios:Fecha Inicio Permiso Parental, Fecha Final Permiso Parental,
        ///     Naturaleza del Contrato y Consideración del Trabajador.
        /// 	B=Subsanación de Incapacidad Temporal ó Riesgo Embarazo.
        ///     Ver Observaciones RD Algunos tipos IT sólo pueden comunicarse en determinadas situaciones
        /// 	M=Movimiento modificación de alguna consideración de la relación laboral.
        ///     Ver Observaciones de RD Algunas consideraciones sólo pueden modificarse en determinadas Situaciones
        /// 	T=Movimiento de Notificación de Alta en Trabajo a tiempo parcial.
        ///     Campos obligatorios:Fecha Inicio Permiso Parental, Fecha Final Permiso Parental,
        ///     Naturaleza del Contrato.
        /// 	E=Movimiento de Alta de Trabajador en Excedencia (artículo 46.3. de la Ley 31/1995),
        ///     para el cuidado de otros familiares
        /// </summary>
        public MotivoMaternidadPaternidadEnum Motivo { get; set; }

        /// <summary>
        /// Fecha de Inicio Permiso Por Maternidad / Fecha de inicio de la situación
        /// </summary>
        public Nullable<DateTime> FechaInicioDescanso { get; set; }

        /// <summary>
        /// Fecha de Fin Permiso por Maternidad / Fecha de fin de la situación
        /// </summary>
        public Nullable<DateTime> FechaFinDescanso { get; set; }

        /// <summary>
        /// Indicador de que el trabajador es empleado Público
        /// </summary>
        public Nullable<IndicadorEmpleadoPublicoEnum> IndicadorEmpleadoPublico { get; set; }

        /// <summary>
        /// Fecha de Inicio del permiso en cargo de Empresa Pública.
        /// </summary>
        public Nullable<DateTime> FechaInicioPermisoCargoEmpresaPublica { get; set; }

        /// <summary>
        /// Fecha de Fin del permiso en Cargo de Empresa Pública.
        /// </summary>
        public Nullable<DateTime> FechaFinPermisoCargoEmpresaPublica { get; set; }

        /// <summary>
        /// Tipo de Contrato del Trabajador
        /// </summary>
        public TipoContratoINSSEnum TipoContrato { get; set; }

        /// <summary>
        /// Solicitud de impresión del modelo.
        /// </summary>
        public Nullable<bool> IndicativoImpresion { get; set; }

        /// <summary>
        /// Finalización cuarta semana de Maternidad.
        /// </summary>
        public Nullable<DateTime> FechaFinCuartaSemana { get; set; }

        /// <summary>
        /// Inicio de la Fecha de Quinta semana.
        /// </summary>
        public Nullable<DateTime> FechaInicioQuintaSemana { get; set; }

        /// <summary>
        /// Fecha de Fin de la quinta Semana de Maternidad
        /// </summary>
        public Nullable<DateTime> FechaFinQuintaSemana { get; set; }

        /// <summary>
        /// Coeficiente de Tipo Parcial
        /// </summary>
        public Nullable<int> CoeficienteTiempoParcial { get; set; }

        /// <summary>
        /// Reservado (127)
        /// </summary>
        public string Reservado { get; set; }
    }
}
