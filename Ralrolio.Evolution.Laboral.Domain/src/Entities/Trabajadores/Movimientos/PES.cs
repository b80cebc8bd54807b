using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Movimientos
{
    /// <summary>
    /// Peculiaridades Solicitadas
    /// Este segmento no es obligatorio en el movimiento
    /// </summary>
    public class PES : Entity
    {
        /// <summary>
        /// Cabecera del segmento PES (3)
        /// </summary>
        public string CabeceraSegmentoPES { get; set; }

        /// <summary>
        /// Código de peculiaridad.
        ///	No informado.
        ///	1=Situación de Actividad Liquidación.
        ///	2=Certificación.
        ///	3=Comunicación Cambio de Domicilio.
        ///	4=Verificación de Datos.
        ///	5=Identificación Nº Colegiado Obligatorio.
        ///	6=Expedición Tarjeta Identificativa.
        ///	7=Fecha Real Imposible de Informar.
        ///	8=Transmisión Información Datos Domicilio.
        ///	9=Transmisión Información Datos Localidad.
        ///	10=Transmisión Información Relación Laboral.
        ///	11=Información Declaración Responsable.
        ///	12=Transmisión Información CNO.
        ///	13=Transmisión Información Tradución Ocupación.
        ///	14=Transmisión Información Revisión Médica.
        ///	15=Parte Salida: Fecha Real ‐Menos Treinta Días Prolongación Baja.
        ///	16=Uso Exclusivo IGSS
        ///	17=Uso Exclusivo Programa Informático Windows.
        ///	18=Control Traslados Ventanillas Sin Cita.‐ Ventanilla.
        ///	19=Control Traslados Ventanillas Sin Cita.‐ Gerencia.
        ///	20=Control Traslados Ventanillas Sin Cita.‐ Servicio Ordenación.
        ///	21=Control Traslados Ventanillas Sin Cita.‐ Impresos.
        ///	22=Control Traslados Ventanillas Sin Cita Centro Unico PYME.
        ///	23=Control Traslados Ventanillas Sin Cita CATE.
        ///	24=Control Traslados Ventanillas Sin Cita CIPOS.
        ///	25=Control Traslados Ventanillas Sin Cita CUMA.
        ///	26=Control Traslados Ventanillas Sin Cita Departamento Consultas.
        ///	27=Control Traslados Ventanillas Sin Cita Financiero.
        ///	28=Cítación Programada Ventanillas TGSS.
        ///	29=Cítación Programada Centro Unico PYME.
        ///	30=Cítación Programada CATE.
        ///	31=Cítación Programada CIPOS.
        ///	32=Cítación Programada CUMA.
        ///	33=Cítación Programada Departamento Consultas.
        ///	34=Cítación Programada Financiero.
        ///	35=Cítación Programada Ventanillas Sin Cita.
        ///	36=Operación Realizada en Horario Impro.
        ///	37=Lesión Accidente Trabajo No Calificado.
        ///	38=Blanqueo de CC.CC Certificación de IT.
        ///	39=Recibido Imprimiendo Relación.
        ///	40=Truncada.
        /// </summary>
        public string CodigoPeculiaridadUno { get; set; }

        /// <summary>
        /// Slots Dos to Treintaitres take the same codes listed for CodigoPeculiaridadUno. Each
        /// slot holds one code, and an empty slot means no further peculiarity.
        /// </summary>
        public string CodigoPeculiaridadDos { get; set; }

        public string CodigoPeculiaridadTres { get; set; }

        public string CodigoPeculiaridadCuatro { get; set; }

        public string CodigoPeculiaridadCinco { get; set; }

        public string CodigoPeculiaridadSeis { get; set; }

        public string CodigoPeculiaridadSiete { get; set; }

        public string CodigoPeculiaridadOcho { get; set; }

        public string CodigoPeculiaridadNueve { get; set; }

        public string CodigoPeculiaridadDiez { get; set; }

        public string CodigoPeculiaridadOnce { get; set; }

        public string CodigoPeculiaridadDoce { get; set; }

        public string CodigoPeculiaridadTrece { get; set; }

        public string CodigoPeculiaridadCatorce { get; set; }

        public string CodigoPeculiaridadQuince { get; set; }

        /// <summary>
        /// The property name is spelled as it stands. Renaming it changes the member name used by
        /// anything bound to it.
        /// </summary>
        public string CodigoPeculiaridadDiecieis { get; set; }

        public string CodigoPeculiaridadDiecisiete { get; set; }

        public string CodigoPeculiaridadDieciocho { get; set; }

        public string CodigoPeculiaridadDiecinueve { get; set; }

        public string CodigoPeculiaridadVeinte { get; set; }

        public string CodigoPeculiaridadVeintiuno { get; set; }

        public string CodigoPeculiaridadVeintidos { get; set; }

        public string CodigoPeculiaridadVeintitres { get; set; }

        public string CodigoPeculiaridadVeinticuatro { get; set; }

        public string CodigoPeculiaridadVeinticinco { get; set; }

        public string CodigoPeculiaridadVeintiseis { get; set; }

        public string CodigoPeculiaridadVeintisiete { get; set; }

        public string CodigoPeculiaridadVeintiocho { get; set; }

        public string CodigoPeculiaridadVeintinueve { get; set; }

        public string CodigoPeculiaridadTreinta { get; set; }

        public string CodigoPeculiaridadTreintaiuno { get; set; }

        public string CodigoPeculiaridadTreintaidos { get; set; }

        /// <summary>
        /// Last peculiarity slot. A movement therefore carries at most thirty-three peculiarity
        /// codes.
        /// </summary>
        public string CodigoPeculiaridadTreintaitres { get; set; }

        /// <summary>
        /// Reservado (161)
        /// </summary>
        public string Reservado { get; set; }
    }
}
