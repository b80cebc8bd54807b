using CollectionExtensions = Ralrolio.Core.Infraestructure.Utils.CollectionExtensions;

namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.Particularidades
{
    //9 - 2 - Trabajador mensual alta mes 31 dias
    internal class TrabajadorMensualAltaMes31DiasParticularidadCalculator : ParticularidadTrabajadorBaseCalculator
    {
        /// <summary>
        /// Worker codes are two-digit strings, so "09" will not match "9".
        /// </summary>
        internal override string CodigoParticularidadTrabajador => "09";
    }

    //2 - 2 - Centro - Cálculo por días del mes
    internal class CentroCalculoPorDiasDelMesParticularidadCalculator : ParticularidadCentroBaseCalculator
    {
        /// <summary>
        /// Workplace codes are integers, unlike worker codes, which are strings.
        /// </summary>
        internal override int CodigoParticularidadCentro => 2;
    }

    //01 - 2 - Trabajador - Cálculo por 30 días
    internal class TrabajadorCalculoPor30DiasParticularidadCalculator : ParticularidadTrabajadorBaseCalculator
    {
        internal override string CodigoParticularidadTrabajador => "01";
    }

    //02 - 2 - Trabajador - Cálculo por días del mes
    internal class TrabajadorCalculoPorDiasDelMesParticularidadCalculator : ParticularidadTrabajadorBaseCalculator
    {
        internal override string CodigoParticularidadTrabajador => "02";
    }

    //3 - 2 - Trabajador cotización desempleo Tiempo Completo
    internal class TrabajadorCotizacionDesempleoTiempoCompletoParticularidadCalculator : ParticularidadTrabajadorBaseCalculator
    {
        internal override string CodigoParticularidadTrabajador => "03";
    }


    //4 - 2 - Trabajador cotización desempleo Tiempo Parcial
    internal class TrabajadorCotizacionDesempleoTiempoParcialParticularidadCalculator : ParticularidadTrabajadorBaseCalculator
    {
        internal override string CodigoParticularidadTrabajador => "04";
    }


    //5 - 2 - Trabajador cotización empresa contingencias comunes adicional
    internal class TrabajadorCotizacionEmpresaContingenciasComunesAdicionalParticularidadCalculator : ParticularidadTrabajadorBaseCalculator
    {
        internal override string CodigoParticularidadTrabajador => "05";
    }

    //7 - 2 - Trabajador participante programa de formación
    internal class TrabajadorParticipanteProgramaFormacionParticularidadCalculator : ParticularidadTrabajadorBaseCalculator
    {
        internal override string CodigoParticularidadTrabajador => "07";
    }

    // 10 - 2 - Trabajador excluido de cálculos de garantías it  
    internal class TrabajadorExcluidoCalculosGarantiasITParticularidadCalculator : ParticularidadTrabajadorBaseCalculator
    {
        internal override string CodigoParticularidadTrabajador => "10";
    }

    //13 - 2 - Trabajador excluido del cálculo de pagas extra por porcentaje
    internal class TrabajadorExcluidoCalculoPagasExtraPorPorcentajeParticularidadCalculator : ParticularidadTrabajadorBaseCalculator
    {
        internal override string CodigoParticularidadTrabajador => "13";
    }

    //16 - 2 - Trabajador excluido de los cálculos para atrasos
    internal class TrabajadorExcluidoCalculosAtrasosParticularidadCalculator : ParticularidadTrabajadorYCentroBaseCalculator
    {
        /// <summary>
        /// The worker and workplace codes differ for the same condition: worker "16" is paired with
        /// workplace 11.
        /// </summary>
        internal override string CodigoParticularidadTrabajador => "16";

        /// <summary>
        /// Used only when the worker entry is absent or has no explicit value.
        /// </summary>
        internal override int CodigoParticularidadCentro => 11;
    }

    //21 - 2 - Cooperativa excluida de cotización al FOGASA
    internal class CooperativaExcluidaCotizacionFondoGarantiaSocialCalculator : ParticularidadTrabajadorYCentroBaseCalculator
    {
        /// <summary>
        /// Worker "21" falls back to workplace code 23.
        /// </summary>
        internal override string CodigoParticularidadTrabajador => "21";

        internal override int CodigoParticularidadCentro => 23;
    }

    //22 - 2 - Trabajador es directivo
    internal class TrabajadorEsDirectivoParticularidadCalculator : ParticularidadTrabajadorBaseCalculator
    {
        internal override string CodigoParticularidadTrabajador => "22";
    }

    //23 - 2 - Reclusos con actividad laboral
    internal class ReclusosConActividadLaboralParticularidadCalculator : ParticularidadTrabajadorBaseCalculator
    {
        internal override string CodigoParticularidadTrabajador => "23";
    }

    //24 - 2 - Trabajador Sistema Especial Agrario, Cotización Lunes A Viernes
    internal class TrabajadorSistemaEspecialAgrarioCotizacionLunesAViernesCalculator : ParticularidadTrabajadorBaseCalculator
    {
        internal override string CodigoParticularidadTrabajador => "24";
    }


    //28 - 2 - Trabajador excluido de cotización
    internal class TrabajadorExcluidoCotizacionParticularidadCalculator : ParticularidadTrabajadorYCentroBaseCalculator
    {
        /// <summary>
        /// Worker "28" falls back to workplace code 31.
        /// </summary>
        internal override string CodigoParticularidadTrabajador => "28";

        internal override int CodigoParticularidadCentro => 31;
    }

    // 29 - 2 - Trabajador excluido de cotización a la seguridad social
    internal class TrabajadorExcluidoCotizacionSeguridadSocialParticularidadCalculator : ParticularidadTrabajadorYCentroBaseCalculator
    {
        /// <summary>
        /// Worker "29" falls back to workplace code 14.
        /// </summary>
        internal override string CodigoParticularidadTrabajador => "29";

        internal override int CodigoParticularidadCentro => 14;
    }

    // 30 - 2 - Trabajador excluido de cotización de desempleo
    internal class TrabajadorExcluidoCotizacionDesempleoParticularidadCalculator : ParticularidadTrabajadorYCentroBaseCalculator
    {
        /// <summary>
        /// Worker "30" falls back to workplace code 15.
        /// </summary>
        internal override string CodigoParticularidadTrabajador => "30";

        internal override int CodigoParticularidadCentro => 15;
    }

    //31 - 2 - Trabajador excluido de cotización a la formación profesional
    internal class TrabajadorExcluidoCotizacionFormacionProfesionalParticularidadCalculator : ParticularidadTrabajadorYCentroBaseCalculator
    {
        /// <summary>
        /// Worker "31" falls back to workplace code 16.
        /// </summary>
        internal override string CodigoParticularidadTrabajador => "31";

        internal override int CodigoParticularidadCentro => 16;
    }

    //Particularidad 32 - 2 - Trabajador Excluido de Cotización al Fondo de Garantía Social
    internal class TrabajadorExcluidoCotizacionFondoGarantiaSocialParticularidadCalculator : ParticularidadTrabajadorYCentroBaseCalculator
    {
        /// <summary>
        /// Worker "32" falls back to workplace code 17.
        /// </summary>
        internal override string CodigoParticularidadTrabajador => "32";

        internal override int CodigoParticularidadCentro => 17;
    }

    // 33 - 2 - Cotización Seguridad Social a Cargo de la Empresa
    internal class CotizacionSeguridadSocialACargoEmpresaParticularidadCalculator : ParticularidadTrabajadorYCentroBaseCalculator
    {
        /// <summary>
        /// Worker "33" falls back to workplace code 10.
        /// </summary>
        internal override string CodigoParticularidadTrabajador => "33";

        internal override int CodigoParticularidadCentro => 10;
    }

    //Particularidad 34 - 2 -Trabajadores mensuales con cálculo de devengo de días naturales menos los días de IT
    internal class TrabajadorMensualCalculoDevengoDiasNaturalesMenosDiasITCalculator : ParticularidadTrabajadorYCentroBaseCalculator
    {
        /// <summary>
        /// Worker "34" falls back to workplace code 24.
        /// </summary>
        internal override string CodigoParticularidadTrabajador => "34";

        internal override int CodigoParticularidadCentro => 24;
    }

    //Particularidad 35 - 2 -Trabajadores mensuales con cálculo de devengo: día 31 sin remunerar
    internal class TrabajadorMensualCalculoDevengoDia31SinRemunerarCalculator : ParticularidadTrabajadorYCentroBaseCalculator
    {
        /// <summary>
        /// Worker "35" falls back to workplace code 25.
        /// </summary>
        internal override string CodigoParticularidadTrabajador => "35";

        internal override int CodigoParticularidadCentro => 25;
    }

    //.37 - 2 - Trabajador sistema especial frutas, hortalizas, conservas vegetales
    internal class TrabajadorSistemaEspecialFrutasHortalizasConservasVegetalesCalculator : ParticularidadTrabajadorBaseCalculator
    {
        /// <summary>
        /// Worker-only check: no workplace fallback exists for this code.
        /// </summary>
        internal override string CodigoParticularidadTrabajador => "37";
    }

    // 41 - 2 - Centro - Coeficiente trabajador jubilado parcial
    internal class CoeficienteTrabajadorJubiladoParcialCalculator : ParticularidadCentroBaseCalculator
    {
        /// <summary>
        /// Workplace-only check: the employee record is not read.
        /// </summary>
        internal override int CodigoParticularidadCentro => 41;
    }
}
