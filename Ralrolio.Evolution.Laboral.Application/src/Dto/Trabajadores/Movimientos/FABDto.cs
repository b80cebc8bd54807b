using System;
using System.ComponentModel;
using System.Reflection;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Movimientos;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Movimientos
{
    /// <summary>
    /// Segmento FAB: fechas de alta o baja y datos del contrato.
    /// ToString writes the record: the header and then each field in this order, dates as
    /// yyyyMMdd, flags as S/N, amounts in cents and codes by their [Value]; a field is padded
    /// only where its width is known, the others go as they were set.
    /// </summary>
    [MapFrom(typeof(FAB))]
    public class FABDto : BaseDto
    {
        public string CabeceraSegmentoFAB
        {
            get { return "FAB"; }
        }

        public string Accion { get; set; }

        public string Situacion { get; set; }

        public DateTime? FechaReal { get; set; }

        public string GrupoCotizacion { get; set; }

        public string IndicativoGrupoCotizacionDiario { get; set; }

        public string GradoDiscapacidad { get; set; }

        public string ClaveContratoTrabajo { get; set; }

        public string CondicionDesempleado { get; set; }

        public string MujerSubrepresentada { get; set; }

        public string CoeficienteTiempoParcial { get; set; }

        public string ColectivoTrabajador { get; set; }

        public string IndicadorImpresion { get; set; }

        public string CategoriaProfesional { get; set; }

        public DateTime? FechaNacimiento { get; set; }

        public int Sexo { get; set; }

        public string Reservado { get; set; }

        public int ExclusionDesempleoCeseActividad { get; set; }

        public string CoeficienteActividadHuelgaParcialERE { get; set; }

        public string MujerReincorporada { get; set; }

        public string IncapacitadoReadmitido { get; set; }

        public string TrabajadorDeAutonomo { get; set; }

        public string CincoJRSemanaSegunConvenio { get; set; }

        public string IndicativoNumeroTrabajadoresEmpresa { get; set; }

        public string RelacionLaboralCaracterEspecial { get; set; }

        public string TipoInactividad { get; set; }

        public string DeclaracionResponsableFormacion { get; set; }

        public string AplicacionExoneracionesTrabajador { get; set; }

        public string ExclusionSocialVictimas { get; set; }

        public string RentaActivaInsercion { get; set; }

        public string Trabajadoras24MesesSiguientesAlumbramiento { get; set; }

        public override string ToString()
        {
            return CabeceraSegmentoFAB
                + AccionFichero(Accion)
                + Situacion.Safe().PadLeft(2, '0')
                + FechaReal.ValorSiltra().PadRight(8)
                + GrupoCotizacion.Safe().PadLeft(2, '0')
                + IndicativoGrupoCotizacionDiario.SubstringPadRightSafe(1)
                + GradoDiscapacidad.Safe().PadLeft(2, '0')
                + ClaveContratoTrabajo.Safe().PadLeft(3, '0')
                + CondicionDesempleado.SubstringPadRightSafe(1)
                + MujerSubrepresentada.SubstringPadRightSafe(1)
                + CoeficienteTiempoParcial.Safe().PadLeft(3, '0')
                + ColectivoTrabajador.Safe().PadLeft(3, '0')
                + IndicadorImpresion.SubstringPadRightSafe(1)
                + CategoriaProfesional.Safe()
                + FechaNacimiento.ValorSiltra()
                + Sexo.ToString()
                + Reservado.Safe()
                + ExclusionDesempleoCeseActividad.ToString().PadLeft(4, '0')
                + CoeficienteActividadHuelgaParcialERE.Safe().PadLeft(3, '0')
                + MujerReincorporada.SubstringPadRightSafe(1)
                + IncapacitadoReadmitido.SubstringPadRightSafe(1)
                + TrabajadorDeAutonomo.SubstringPadRightSafe(1)
                + CincoJRSemanaSegunConvenio.SubstringPadRightSafe(1)
                + IndicativoNumeroTrabajadoresEmpresa.Safe()
                + RelacionLaboralCaracterEspecial.Safe()
                + TipoInactividad.SubstringPadRightSafe(1)
                + DeclaracionResponsableFormacion.SubstringPadRightSafe(1)
                + AplicacionExoneracionesTrabajador.SubstringPadRightSafe(1)
                + ExclusionSocialVictimas.SubstringPadRightSafe(1)
                + RentaActivaInsercion.SubstringPadRightSafe(1)
                + Trabajadoras24MesesSiguientesAlumbramiento.SubstringPadRightSafe(1);
        }

        /// <summary>
        /// Accion holds the name of the movement type (the service keys a movement by it); the
        /// record takes that type's AFI code, its [Description]. A type with no code goes blank, as
        /// the record's Accion allows; any other text (such as "A") goes as it stands.
        /// </summary>
        private static string AccionFichero(string accion)
        {
            var tipo = typeof(TipoMovimientoAfiliacionEnum).GetField(accion.Safe().Trim(), BindingFlags.Public | BindingFlags.Static);
            if (tipo == null)
                return accion.SubstringPadRightSafe(3);
            var codigo = tipo.GetCustomAttribute<DescriptionAttribute>();
            return (codigo == null ? string.Empty : codigo.Description).SubstringPadRightSafe(3);
        }
    }
}
