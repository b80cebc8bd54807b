using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Movimientos
{
    /// <summary>
    /// Identificador de Empresa/Regimen
    /// </summary>
    public class EMP : Entity
    {
        /// <summary>
        /// Cabecera del segmento EMP
        /// </summary>
        public string CabeceraSegmentoEMP { get; set; }

        /// <summary>
        /// Regimen de la seguridad Social y de CCC.
        /// </summary>
        public string RegimenSeguridadSocialCCC { get; set; }

        /// <summary>
        /// CCC
        /// </summary>
        public string CCC { get; set; }

        /// <summary>
        /// Tipo de Identificación del Empresario.
        ///     1=CIF.
        ///     2=NIF Empresario Persona Física.
        /// 	3=NIE.
        ///     5=Documento Extraneo.
        ///     9=Otros.
        /// </summary>
        public string TipoIdentificacionEmpresario { get; set; }

        /// <summary>
        /// País
        /// </summary>
        public string Pais { get; set; }

        /// <summary>
        /// Número de Identificación del Empresario.
        /// </summary>
        public string NumeroIdentificacionEmpresario { get; set; }

        /// <summary>
        /// Calificador de código de empresario.
        /// Se graba 'P' si es acuerdo de pago
        /// aplazado.
        /// </summary>
        public string CalificadorCodigoEmpresario { get; set; }

        /// <summary>
        /// Régimen de la Seguridad Social de la empresa
        /// principal (Contrata).
        /// </summary>
        public string RegimenSeguridadSocialCCCPrincipal { get; set; }

        /// <summary>
        /// CCC Empresa principal (Contrata)
        /// </summary>
        public string CCCPrincipal { get; set; }

        /// <summary>
        /// Reservado para recaudación.
        /// </summary>
        public string ReservadoRecaudacion { get; set; }

        /// <summary>
        /// Acción a Aplicar:
        /// A=Certificado IT por intenrumpción de Actividad (tiempo
        /// limitado).
        /// B=Certificado IT por intenrumpción de Actividad (tiempo
        /// indefinido).
        /// C=Certificado IT cuando el empresario es titular CCC.
        /// R=Certificado IT en título secundario de CCC.
        /// </summary>
        public string Accion { get; set; }

        /// <summary>
        /// Reservado (81)
        /// </summary>
        public string Reservado { get; set; }
    }
}
