using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using System;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones.DocumentosINSS
{
    /// <summary>
    /// Otros datos de I.T (según R.D. 297/19)
    /// </summary>
    public class ODI : Entity
    {
        /// <summary>
        /// Cabecera del Segmento ODI (3)
        /// </summary>
        public string CabeceraSegmento { get; set; }

        /// <summary>
        /// Entidad emisora del parte de baja,
        /// confirmación o alta:
        /// INSALUD (Entidad Gestora
        /// durante 2019)
        /// 	y Entidades Colaboradoras
        /// (Referentes privados de la
        /// sanidad).
        ///	Campos :
        ///         1=Colaboradora
        ///         3=INSS
        /// </summary>
        public Nullable<EntidadEmisoraEnum> EntidadEmisora { get; set; }

        /// <summary>
        /// Situación del trabajador:
        ///	0  Trabajador asegurado
        ///	1  Trabajador no asegurado (procedente de un país perceptor de prestaciones)
        ///	2  No cotizó o no entregó el parte en plazo en la baja médica precedente
        ///	3  Pensionista Jubilado
        ///	4  Solicitante prestación por desempleo (se convierte en 0 - asegurado)
        ///	5  Inmigrante procedente de país no perceptor (embarazo)
        ///	6  Inmigrante procedente de país perceptor (accidente, enfermedad profesional, enfermedad)
        ///	7  Inmigrante procedente de país perceptor (Maternidad, Paternidad, Nacimiento y Cuidado de Menor)
        /// </summary>
        public Nullable<SituacionTrabajadorEnum> SituacionTrabajador { get; set; }

        /// <summary>
        /// Informar con el número de tarjeta SIP/CIS.
        /// </summary>
        public string NumeroTarjetaSanitaria { get; set; }

        /// <summary>
        /// Identificación del tipo de proceso en el que figurará el
        /// trabajador dado de alta:
        ///	0	Enfermedad Común
        ///	1	Accidente No Laboral
        ///	2	Enfermedad Profesional
        ///	3	Accidente Laboral
        ///	4	Riesgo durante el embarazo
        ///	5	Enfermedad contraída cuarenta y cinco días antes del parto
        ///	6	Prolongación de la baja por enfermedad profesional o AT.
        ///	7 	Riesgo durante la lactancia
        ///	8  	Cuarentena por CO.VI.D-19
        ///	9  	Enfermedad por CO.VI.D-19
        /// </summary>
        public Nullable<TipoProcesoEnum> TipoProceso { get; set; }

        /// <summary>
        /// Fecha de Baja del Proceso Anterior
        /// </summary>
        public Nullable<DateTime> FechaBajaProcesoAnterior { get; set; }

        /// <summary>
        /// Fecha de Baja del Proceso Inicial del Trabajador.
        /// Acción INSS = 'X'
        /// </summary>
        public Nullable<DateTime> FechaBajaProcesoInicial { get; set; }

        /// <summary>
        /// Tipo de accidente
        ///	1= En el centro de trabajo
        ///	2= Al ir al trabajo
        ///	3= Al volver del trabajo
        ///	9= Otros
        /// </summary>
        public Nullable<TipoAccidenteEnum> TipoAccidente { get; set; }

        /// <summary>
        /// Tipo de asistencia
        ///	0= Sin asistencia sanitaria
        ///	1= Con asistencia sanitaria
        /// </summary>
        public Nullable<TipoAsistenciaEnum> TipoAsistencia { get; set; }

        /// <summary>
        /// Fecha de próxima revisión médica.
        /// </summary>
        public Nullable<DateTime> FechaSiguienteRevisionMedica { get; set; }

        /// <summary>
        /// Ocupación CNO 2011 del trabajador.
        /// </summary>
        [Clonable]
        public virtual CodigoCNO OcupacionCNO { get; set; }

        /// <summary>
        /// Modalidad de Contrato
        ///	1= Con contrato de trabajo a tiempo completo jornada habitual.
        ///	2= Con contrato de trabajo a tiempo completo jornada a tiempo parcial.
        ///	3= Con contrato de trabajo a tiempo parcial.
        ///	4= Con contrato de trabajo discontinuo
        ///	5= Resto de contratos
        /// </summary>
        public Nullable<ModalidadContratoFDIEnum> ModalidadContrato { get; set; }

        /// <summary>
        /// Reservado (193)
        /// </summary>
        public string Reservado { get; set; }
    }
}
