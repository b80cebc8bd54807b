using Ralrolio.Core.Domain.Entities;
using System;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones.DocumentosINSS
{
    /// <summary>
    /// Datos de IT (según R.D. 297/19)
    /// </summary>
    public class DIT : Entity
    {
        /// <summary>
        /// Cabecera del Segmento DIT (3)
        /// </summary>
        public string CabeceraSegmentoDIT { get; set; }

        /// <summary>
        /// Contiene la acción que se va a realizar con este segmento.
        /// Alta de Trabajador IT (C)
        /// Alta de Trabajador IT Específico para Readitmidos (E)
        /// Ampliación (A)
        /// Parte de Confirmación en Trabajadores del REMAR (D)
        /// Recaída de Trabajador IT (R)
        /// Recaída de Trabajador IT Específico para Readitmidos (X)
        /// </summary>
        public AccionINSSEnum Accion { get; set; }

        /// <summary>
        /// Causa de la alta (A10).
        /// 01 .- Parto sin deducción.
        /// 95 .- Fin de duración máx. de la situación.
        /// 96 .- Alta médica con capacidad laboral.
        /// 97 .- Alta médica por Agotamiento del período de observación (R.D. 1430/2009).
        /// 99 .- Otras causas de alta.
        /// </summary>
        public Nullable<CausaAltaINSSEnum> CausaAlta { get; set; }

        /// <summary>
        /// Probable duración de la baja: Contingencia por la que se produce la baja:
        /// 0 .- Enfermedad Común.
        /// 1 .- Accidente no laboral.
        /// 2 .- Enfermedad Profesional.
        /// 3 .- Accidente laboral.
        /// 4 .- Riesgo durante el embarazo
        /// 5 .- Riesgo durante la lactancia
        /// 6 .- Enfermedad por C.O.V.I.D-19
        /// 7 .- Cuarentena por CO.V.I.D-19
        /// 9 .- Ninguna
        /// </summary>
        public ContingenciaEnum Contingencia { get; set; }

        /// <summary>
        /// Fecha de la baja
        /// </summary>
        public Nullable<DateTime> FechaBaja { get; set; }

        /// <summary>
        /// Fecha de alta
        /// </summary>
        public Nullable<DateTime> FechaAlta { get; set; }

        /// <summary>
        /// Fecha del parte de baja por accidente de trabajo o enfermedad profesional
        /// </summary>
        public Nullable<DateTime> FechaATEP { get; set; }

        /// <summary>
        /// Número de colegiado del Médico.Se trata de un
        /// número entero
        /// </summary>
        public string NumeroColegiado { get; set; }

        /// <summary>
        /// Código de identificación del Profesional Sanitario, numérico
        /// Caracteres
        /// </summary>
        public string CodigoIdentificacionAreaSanitaria { get; set; }

        /// <summary>
        /// Días probables de baja por el médico
        /// </summary>
        public Nullable<int> DiasProbablesBaja { get; set; }

        /// <summary>
        /// Reservado (157)
        /// </summary>
        public string Reservado1 { get; set; }

        /// <summary>
        /// Categoría profesional del trabajador
        /// </summary>
        public string CategoriaProfesional { get; set; }

        /// <summary>
        /// Indicador de Recaída
        /// </summary>
        public Nullable<bool> Recaida { get; set; }

        /// <summary>
        /// Reservado (712)
        /// </summary>
        public string Reservado2 { get; set; }
    }
}
