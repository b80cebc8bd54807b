using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Application.Dto;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Movimientos;
using System;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Movimientos
{
    /// <summary>
    /// AutoMapper builds this DTO from the DAM entity, so a property added here needs a matching
    /// member on DAM, or it stays at its default.
    /// </summary>
    [MapFrom(typeof(DAM))]
    public class DAMDto : BaseDto
    {

        /// <summary>
        /// This is the segment identifier that opens every rendered line. ToString always writes it
        /// first, so it must stay exactly three characters or every later position shifts.
        /// </summary>
        public string CabeceraSegmentoDAM
        {
            get
            {
                return "DAM";
            }
        }

        /// <summary>
        /// This is rendered through ValorSiltra in ToString. The formatting of the date, including
        /// an unset date, is decided there.
        /// </summary>
        private DateTime? fechaInicioContrato;
        public DateTime? FechaInicioContrato
        {
            get { return fechaInicioContrato; }
            set { fechaInicioContrato = value; }
        }

        /// <summary>
        /// This is appended as stored, with no padding, right after the start date.
        /// </summary>
        private string ficEspecifico;
        public string FICEspecifico
        {
            get { return ficEspecifico; }
            set { ficEspecifico = value; }
        }

        /// <summary>
        /// This value is written as 12 characters, zero-filled on the left.
        /// </summary>
        private string nussTrabajadorSustituido;
        /// <summary>
        /// NSS del trabajador que se sustituye.
        /// Cuando en la campo CausaSustitución tiene alguno de los siguientes códigos:
        /// 01 ST. Por enfermedad o accidente, a temporal.
        /// 02 ST. Por nacimiento o adopción a temporal.
        /// 08 Por  vacaciones
        /// Debe informarse el Numero de Seguridad Social del trabajador sustituido.
        /// </summary>
        public string NUSSTrabajadorSustituido
        {
            get { return nussTrabajadorSustituido; }
            set { nussTrabajadorSustituido = value; }
        }

        /// <summary>
        /// Written as two characters. The codes listed below are stored without padding, and
        /// zero-filling happens only in ToString.
        /// </summary>
        private string causaSustitucion;
        /// <summary>
        /// ST. Por enfermedad o accidente, a temporal --> 01
        /// ST. Por nacimiento o adopción a temporal --> 02
        /// Trabajador autónomo --> 06
        /// Por vacaciones --> 08
        /// En trámite de jubilación total e inactivo parcial --> 10
        /// En trámite de jubilación o retiro para personal al servicio de la Administración --> 11
        /// A domicilio, relacionado con actividades normalmente desarrolladas en el centro de trabajo --> 14
        /// Por excedencia de un miembro de la familia --> 15
        /// Por excedencia forzosa --> 16
        /// Por excedencia para el cuidado de menor --> 17
        /// En el caso de/ 18 e interino/19Servidor Público Interino al servicio de la Administración
        /// </summary>
        public string CausaSustitucion
        {
            get { return causaSustitucion; }
            set { causaSustitucion = value; }
        }

        /// <summary>
        /// This is appended as stored, so it must already have the width the line expects for the
        /// integer part.
        /// </summary>
        private string parteEnteraCoeficientePermanencia;
        /// <summary>
        ///  Parte entera del coeficiente de permanencia del contrato.
        /// </summary>
        public string ParteEnteraCoeficientePermanencia
        {
            get { return parteEnteraCoeficientePermanencia; }
            set { parteEnteraCoeficientePermanencia = value;}
        }

        /// <summary>
        /// Like the integer part, this is appended with no padding, so its stored width decides its
        /// width in the line.
        /// </summary>
        private string parteDecimalCoeficientePermanencia;
        /// <summary>
        /// Parte decimal del coeficiente de permanencia del contrato.
        /// Sólo es obligatoria en el caso de que el 
        /// contrato no tenga reducción de la edad 
        /// de jubilación (codReduccionEdad = ' ') 
        /// y exista coeficiente reductor de edad.
        /// </summary>
        public string ParteDecimalCoeficientePermanencia
        {
            get { return parteDecimalCoeficientePermanencia; }
            set { parteDecimalCoeficientePermanencia = value;}
        }

        private string coeficienteReductorEdadJubilacion;
        /// <summary>
        /// Coeficiente reductor que se 
        /// aplica en los supuestos de 
        /// prolongación de permanencia 
        /// con acceso a la jubilación-
        /// /parcial (01 y 02) y jubilación -
        /// demorada (03).
        /// Cuando se trate del supuesto acceso a la 
        /// jubilación-total diferida (04) se pondrán 
        /// 2 blancos en el codigoReduccionEdad.
        /// </summary>
        public string CoeficienteReductorEdadJubilacion
        {
            get { return coeficienteReductorEdadJubilacion; }
            set { coeficienteReductorEdadJubilacion = value;}
        }

        /// <summary>
        /// This is appended without padding, so "01" must be stored with both digits.
        /// </summary>
        private string relevo;
        /// <summary>
        /// Debe informarse '01' cuando el trabajador sustituido se extinga por jubilación o incapacidad permanente y el nuevo contrato sea indefinido.
        /// </summary>
        public string Relevo
        {
            get { return relevo; }
            set { relevo = value;}
        }

        /// <summary>
        /// The day count is stored as text and appended unchanged. It is not zero-filled here,
        /// unlike most code fields.
        /// </summary>
        private string diasTrabajados;
        /// <summary>
        ///  Días en que el trabajador ha desempeñado el puesto 
        ///  de trabajo que ha sido objeto del contrato que se da de alta.
        /// </summary>
        public string DiasTrabajados
        {
            get { return diasTrabajados; }
            set { diasTrabajados = value;}
        }

        private string sistemaEspecial;
        /// <summary>
        /// 07 discapacitados en Centro Especial de Trabajo
        /// 10 Administradores o gerentes sin contratos retribuidos
        /// 15 Colectivo D.F. 5/88 99 Otros
        /// </summary>
        public string SistemaEspecial
        {
            get { return sistemaEspecial; }
            set { sistemaEspecial = value;}
        }

        /// <summary>
        /// This is zero-filled to three characters in ToString, the width of the relation-type
        /// code the movement builder stores here ("000" when none is set).
        /// </summary>
        private string exclusionCotizacion;
        /// <summary>
        /// 1 Exclusión de desempleo. Contratos a domicilio sin que la persona trabajadora/empleada en sus contrataciones sucesivas por cuenta de la misma empresa, supere los 6000 €
        /// </summary>
        public string ExclusionCotizacion
        {
            get { return exclusionCotizacion; }
            set { exclusionCotizacion = value;}
        }

        private string cambioPuestoTrabajo;
        /// <summary>
        /// A los efectos de conceder la bonificación en la cuota correspondiente a la contingencia de desempleo por CPT (CAT. 33 bis y 5-500)
        /// 98 Trabajadores minusválidos que cumplan los requisitos establecidos en el art. 9.3 del RD 2720/98, de 18 de diciembre
        /// </summary>
        public string CambioPuestoTrabajo
        {
            get { return cambioPuestoTrabajo; }
            set { cambioPuestoTrabajo = value;}
        }

        private string indicativoPerdidaBeneficios;
        /// <summary>
        /// Comunica el indicativo de si el trabajador ha perdido 
        /// prestaciones o subsidios por desempleo o está percibiéndolas 
        /// antes de ser contratado, a efectos de las bonificaciones en la 
        /// cotización de la Seguridad Social para la contratación de los perceptores 
        /// de prestaciones y subsidios por desempleo que se contratan para la 
        /// conclusión de nuevos proyectos empresariales.
        /// 88 Trabajadores que han perdido prestaciones o subsidios por desempleo
        /// 99 Trabajadores que están percibiendo prestaciones o subsidios por
        ///  desempleo
        ///  55: Recolocación de víctimas de despido colectivo
        /// </summary>
        public string IndicativoPerdidaBeneficios
        {
            get { return indicativoPerdidaBeneficios; }
            set { indicativoPerdidaBeneficios = value;}
        }

        /// <summary>
        /// This is padded with a space rather than a zero in ToString, so an unset value is written
        /// as one blank.
        /// </summary>
        private string vinculoFamiliar;
        /// <summary>
        /// 1 El trabajador es empleado de hogar a tiempo completo, conviviente del empleador/a o pariente hasta tercer grado por consanguinidad o segundo por afinidad del mismo
        /// 2 El trabajador es empleado de hogar a tiempo completo, conviviente del empleador/a o persona que tenga a su cargo la protección personal del hogar, siendo dicha relación a su vez de parentesco hasta tercer grado por consanguinidad o segundo por afinidad.
        /// </summary>
        public string VinculoFamiliar
        {
            get { return vinculoFamiliar; }
            set { vinculoFamiliar = value;}
        }

        /// <summary>
        /// This is concatenated with no padding, so the caller decides its width in the line.
        /// </summary>
        private string nssPersonaFisicaVinculada;
        /// <summary>
        /// Si la persona empleada es de tiempo completo o asimilados a tiempo completo, el NAF es numérico siempre.
        /// </summary>
        public string NSSPersonaFisicaVinculada
        {
            get { return nssPersonaFisicaVinculada; }
            set { nssPersonaFisicaVinculada = value;}
        }

        /// <summary>
        /// This is an int, so its default is 0, and 0 is written when nothing is assigned, never an
        /// empty field.
        /// </summary>
        private int programaFomentoEmpleoAgrario;
        /// <summary>
        /// 1 CCC será 0.
        /// </summary>
        public int ProgramaFomentoEmpleoAgrario
        {
            get { return programaFomentoEmpleoAgrario; }
            set { programaFomentoEmpleoAgrario = value;}
        }

        /// <summary>
        /// This is an int, so the default 0 is written when it is unset. Two-digit codes such as 29
        /// take two characters, and one-digit values take one.
        /// </summary>
        private int modalidadCotizacion;
        /// <summary>
        /// 29 Contrato indefinido sin varios motivos de bonificación. CCC da o no
        /// </summary>
        public int ModalidadCotizacion
        {
            get { return modalidadCotizacion; }
            set { modalidadCotizacion = value;}
        }

        private string beneficios;
        /// <summary>
        /// 01 Colectivos prioritarios programas bonificación colectivos prioritarios (persistente)
        /// </summary>
        public string Beneficios
        {
            get { return beneficios; }
            set { beneficios = value;}
        }

        /// <summary>
        /// Ocupacion is right-padded with spaces to two characters in ToString. It is the only
        /// left-aligned field in the segment.
        /// </summary>
        private string ocupacion;
        public string Ocupacion
        {
            get { return ocupacion; }
            set { ocupacion = value;}
        }

        private string excedenteSectorIndustrial;
        /// <summary>
        /// 70 Contratación IS de colectivos excedentes en el sector industrial
        /// </summary>
        public string ExcedenteSectorIndustrial
        {
            get { return excedenteSectorIndustrial; }
            set { excedenteSectorIndustrial = value;}
        }

        /// <summary>
        /// This is zero-filled to three characters in ToString. When left empty it is written as
        /// "000".
        /// </summary>
        private string reduccionJornada;
        /// <summary>
        /// Este campo tiene que informarse obligatoriamente en el caso de los trabajadores por cuenta ajena a tiempo parcial con reducción de la jornada, es decir, cuando en el campo TipoContrato se informa con Tipo de contrato para trabajadores por cuenta ajena a tiempo parcial con reducción de jornada.
        /// </summary>
        public string ReduccionJornada
        {
            get { return reduccionJornada; }
            set { reduccionJornada = value;}
        }

        /// <summary>
        /// This is zero-filled to three characters in ToString, so an empty value is written as
        /// "000" rather than omitted.
        /// </summary>
        private string coeficienteTiempoParcialInicial;
        /// <summary>
        /// Este campo se informará en los siguientes supuestos:
        ///  ✓	Cuando se haya comunicado en el campo TipoContrato un contrato ordinario a tiempo parcial (TC);
        ///  ✓	Cuando se haya comunicado en el campo TipoContrato un contrato de trabajo fijo-discontinuo a tiempo parcial (TP);
        ///  ✓	Cuando se trate de un contrato de trabajo ordinario en la modalidad de contrato a tiempo parcial con vinculación formativa si el contrato de referencia en el que se formalizó fue suscrito por trabajadores a tiempo parcial con reducción de jornada y contrato por trabajadores a tiempo parcial con reducción de jornada, respectivamente; (T1)
        ///  ✓	Cuando se trate de un contrato de trabajo ordinario en la modalidad de contrato para la formación, celebrado a tiempo parcial al amparo de la D.A.1ª del Real Decreto 488/1998, de 27 de marzo, si el contrato de referencia en el que se formalizó fue suscrito con trabajadores a tiempo parcial con reducción de jornada (LA);
        ///  ✓	Cuando se haya comunicado en el campo TipoContrato un contrato de duración determinada a tiempo parcial (TD);
        ///  ✓	Cuando se haya comunicado en el campo TipoContrato un contrato de duración determinada a tiempo parcial de interinidad (TI);
        ///  ✓	Cuando se trate de un contrato eventual por circunstancias de la producción a tiempo parcial (TL);
        ///  ✓	Cuando se trate de un contrato por obra o servicio determinado a tiempo parcial (TO);
        ///  ✓	Cuando se haya comunicado en el campo TipoContrato un contrato en prácticas a tiempo parcial (TP);
        ///  ✓	Cuando se haya comunicado en el campo TipoContrato un contrato para la formación a tiempo parcial (TF);
        ///  ✓	Cuando se trate de un contrato formativo en alternancia a tiempo parcial (TT).
        ///  
        /// Este campo no se informará cuando se trate de contratos de trabajo ordinario en la modalidad de contrato a tiempo parcial con vinculación formativa si el contrato de referencia en el que se formalizó fue suscrito por trabajadores a tiempo parcial con jornada parcial inicial y consolidación posterior de horas y contrato por trabajadores a tiempo parcial, respectivamente (T2) o contrato de trabajo ordinario en la modalidad de contrato a tiempo parcial con vinculación formativa por trabajadores a tiempo parcial con jornada parcial inicial y consolidación posterior de horas si el contrato de referencia en el que se formalizó fue suscrito con trabajadores a tiempo parcial con jornada parcial inicial y consolidación posterior de horas (T3); y cuando se trate de un contrato de trabajo ordinario en la modalidad de contrato para la formación, celebrado a tiempo parcial al amparo de la D.A.1ª del Real Decreto 488/1998, de 27 de marzo, si el contrato de referencia en el que se formalizó fue suscrito con trabajadores a tiempo parcial con jornada parcial inicial y consolidación posterior de horas (LF)
        ///  
        /// </summary>
        public string CoeficienteTiempoParcialInicial
        {
            get { return coeficienteTiempoParcialInicial; }
            set { coeficienteTiempoParcialInicial = value;}
        }

        /// <summary>
        /// Renders the segment as one text line. The concatenation order is the field order in the
        /// line, so reordering terms moves fields to the wrong positions. PadLeft and PadRight only
        /// widen a value and never truncate it, so a value longer than its width goes through whole
        /// and shifts everything after it. Terms with no padding take their length from the stored
        /// value, so the caller must give them their exact width.
        /// </summary>
        public override string ToString()
        {
            // Fields concatenated without padding (FICEspecifico, the two coefficient parts,
            // Relevo, DiasTrabajados, NSSPersonaFisicaVinculada) add nothing
            // to the line when null, because C# concatenation treats a null string as empty, and
            // the following fields move left.
            string linea = CabeceraSegmentoDAM
                       + this.FechaInicioContrato.ValorSiltra()
                       + FICEspecifico
                       + this.NUSSTrabajadorSustituido.Safe().PadLeft(12, '0')
                       + CausaSustitucion.Safe().PadLeft(2, '0')
                       + ParteEnteraCoeficientePermanencia
                       + ParteDecimalCoeficientePermanencia
                       + CoeficienteReductorEdadJubilacion.Safe().PadLeft(2, '0')
                       + Relevo
                       + DiasTrabajados
                       + SistemaEspecial.Safe().PadLeft(2, '0')
                       + ExclusionCotizacion.Safe().PadLeft(3, '0')
                       + CambioPuestoTrabajo.Safe().PadLeft(2, '0')
                       + IndicativoPerdidaBeneficios.Safe().PadLeft(2, '0')
                       + VinculoFamiliar.Safe().PadLeft(1)
                       + NSSPersonaFisicaVinculada
                       + ProgramaFomentoEmpleoAgrario
                       + ModalidadCotizacion
                       + Beneficios.Safe().PadLeft(2, '0')
                       + Ocupacion.Safe().PadRight(2)
                       + ExcedenteSectorIndustrial.Safe().PadLeft(2, '0')
                       + ReduccionJornada.Safe().PadLeft(3, '0')
                       + CoeficienteTiempoParcialInicial.Safe().PadLeft(3, '0');
            return linea;
        }
    }
}
