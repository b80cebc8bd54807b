using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Movimientos
{
    /// <summary>
    /// Razon Social
    /// </summary>
    public class RZS : Entity
    {
        /// <summary>
        /// Cabecera del segmento RZS (3)
        /// </summary>
        public string CabeceraSegmentoRZS { get; set; }

        /// <summary>
        /// Indicador de tipo de Razón Social:
        ///	C=Razón Social.
        ///	D=Razón Comercial.
        ///	En este campo se admite también la cadena en blanco para las afiliaciones
        ///	de empleados
        /// </summary>
        public string IndicadorRazonSocial { get; set; }

        /// <summary>
        /// Tipo Alfabético del Empresario:
        ///	1.Comunidad de Bienes.
        ///	2.Sociedad Regular Colectiva.
        ///	3.Sociedad Civil Particular.
        ///	4.Sociedad Anónima.
        ///	5.Sociedad Limitada.
        ///	6.Sociedad Comanditaria.
        ///	7.Sociedad Comanditaria por Acciones.
        ///	8.Sociedad Agraria de Transformación (SAT).
        ///	9.Sociedad Cooperativa.
        ///	A.Agrupación de Interés Económico (AIE)
        ///	B.Asociación.
        ///	C.Fundación.
        ///	D.Junta Compensación (URE).
        ///	E.Sociedad de Garantía Recíproca.
        ///	F.Junta de Compensación.
        ///	G.Imposibilidad de Codificación.
        ///	H.Entidad Extranjera.
        ///	J.Corporación Local.
        ///	Z.Otros Tipos. Identifica empresarios con afiliación exclusiva de cuidadores no profesionales
        ///	de la Ley de Dependencia. También se informará cuando se expeda TIE a un un Empresario.
        /// </summary>
        public string TipoAlfabeticoEmpresario { get; set; }

        /// <summary>
        /// Razón Social.
        /// </summary>
        public string RazonSocial { get; set; }

        /// <summary>
        /// Clave de autorización emitida por el IGSS
        ///	necesaria para generar un nuevo CCC.
        /// </summary>
        public string ClaveAutorizacion { get; set; }

        /// <summary>
        /// Reservado (36)
        /// </summary>
        public string Reservado { get; set; }
    }
}
