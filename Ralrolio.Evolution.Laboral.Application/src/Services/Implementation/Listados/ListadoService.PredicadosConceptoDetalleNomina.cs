/*
 * Supplies static predicates and selectors, in one part of ListadoService, that pick payroll
 * concept rows and read their amounts. ConceptoDetalleNomina rows are matched when NombreCS equals
 * a fixed label exactly. ConceptoSalarialNomina rows are matched in one of two ways: Codigo
 * against the decimal text of an enum value, or a strictly positive Devengo or Deduccion. The Get
 * methods return a decimal amount, either from a salary concept row or from a Nomina read as a
 * Sueldo. Every member is static, keeps no state and can be called in any order, and each takes a
 * TMyDto type argument that must derive from Sueldo.
 */
using System.Resources;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using AutoMapper;




namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    public partial class ListadoService : IListadoService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {




        /// <summary>
        /// True only when NombreCS equals "Coste Diario" exactly. String == is ordinal and
        /// case-sensitive, so "coste diario" or a trailing space gives false. A null NombreCS also
        /// gives false, while a null row throws NullReferenceException.
        /// </summary>
        private static bool IsCosteDiario<TMyDto>(ConceptoDetalleNomina x)
          where TMyDto : Sueldo
         => x.NombreCS == "Coste Diario";
        /// <summary>
        /// Matches "Coste Hora Devengada" under the same exact, case-sensitive rule, so a variant
        /// with different spacing does not match.
        /// </summary>
        private static bool IsCosteHoraDevengada<TMyDto>(ConceptoDetalleNomina x)
          where TMyDto : Sueldo
         => x.NombreCS == "Coste Hora Devengada";
        /// <summary>
        /// Equality is whole-string, so this test does not catch "BASE HORAS EXTRA EXTR" even
        /// though that label begins with this text; the next method handles the longer label.
        /// </summary>
        private static bool IsBaseHorasExtra<TMyDto>(ConceptoDetalleNomina x)
          where TMyDto : Sueldo
         => x.NombreCS == "BASE HORAS EXTRA";
        private static bool IsBaseHorasExtraExtr<TMyDto>(ConceptoDetalleNomina x)
          where TMyDto : Sueldo
         => x.NombreCS == "BASE HORAS EXTRA EXTR";
        /// <summary>
        /// The dot and the space after "Seg" are part of the required text, so "Seg Social Empresa
        /// Atrasos" would return false.
        /// </summary>
        private static bool IsSegSocialEmpresaAtrasos<TMyDto>(ConceptoDetalleNomina x)
          where TMyDto : Sueldo
         => x.NombreCS == "Seg. Social Empresa Atrasos";
        /// <summary>
        /// Matches the abbreviated label "Bonif. y Reducc. de la Seg. Social". Together with the
        /// next two tests, it tells three kinds of row apart by name alone.
        /// </summary>
        private static bool IsBonificaciones<TMyDto>(ConceptoDetalleNomina x)
          where TMyDto : Sueldo
         => x.NombreCS == "Bonif. y Reducc. de la Seg. Social";
        /// <summary>
        /// The accented "í" is part of the comparison, so a row stored as "Bonif. Garantia Juvenil"
        /// is not matched.
        /// </summary>
        private static bool IsBonificacionGarantiaJuvenil<TMyDto>(ConceptoDetalleNomina x)
          where TMyDto : Sueldo
         => x.NombreCS == "Bonif. Garantía Juvenil";
        private static bool IsReduccionSea<TMyDto>(ConceptoDetalleNomina x)
          where TMyDto : Sueldo
         => x.NombreCS == "Reduccion SEA";
        /// <summary>
        /// Each of the four Formación tests accepts exactly one label, so any row satisfies at most
        /// one of them.
        /// </summary>
        private static bool IsFormacionPresencial<TMyDto>(ConceptoDetalleNomina x)
          where TMyDto : Sueldo
         => x.NombreCS == "Formación Presencial";
        private static bool IsFormacionDistancia<TMyDto>(ConceptoDetalleNomina x)
          where TMyDto : Sueldo
         => x.NombreCS == "Formación a Distancia";
        private static bool IsFormacionTutoria<TMyDto>(ConceptoDetalleNomina x)
          where TMyDto : Sueldo
         => x.NombreCS == "Formación Tutoría";
        private static bool IsFormacionContinua<TMyDto>(ConceptoDetalleNomina x)
          where TMyDto : Sueldo
         => x.NombreCS == "Formación Continua";
        /// <summary>
        /// Accepts the same text as IsBaseHorasExtra, and IsBaseHorasExtraExtr2 below mirrors
        /// IsBaseHorasExtraExtr.
        /// </summary>
        private static bool IsBaseHorasExtra2<TMyDto>(ConceptoDetalleNomina x)
          where TMyDto : Sueldo
         => x.NombreCS == "BASE HORAS EXTRA";
        private static bool IsBaseHorasExtraExtr2<TMyDto>(ConceptoDetalleNomina x)
          where TMyDto : Sueldo
         => x.NombreCS == "BASE HORAS EXTRA EXTR";
        /// <summary>
        /// Compares Codigo with the RetribucionAnualKm member cast to int and turned into text. A
        /// member with value 7 therefore matches only Codigo "7": a padded form such as "07" or "
        /// 7" returns false, and so does a null Codigo.
        /// </summary>
        private static bool IsRetribucionAnualKm<TMyDto>(ConceptoSalarialNomina y)
          where TMyDto : Sueldo
         => y.Codigo == ((int)CTT.ConceptoRetribuciones.RetribucionAnualKm).ToString();
        /// <summary>
        /// Projects a salary concept row to its Importe for use as a selector; a null row throws.
        /// </summary>
        private static decimal GetImporte<TMyDto>(ConceptoSalarialNomina x)
            where TMyDto : Sueldo
         => x.Importe;
        private static bool IsBaseSsNormalizada<TMyDto>(ConceptoDetalleNomina x)
          where TMyDto : Sueldo
         => x.NombreCS == "BASE S.S. NORMALIZADA";
        /// <summary>
        /// Uses the same code-to-text comparison as IsRetribucionAnualKm, but with the BaseSS
        /// member.
        /// </summary>
        private static bool IsBaseSs<TMyDto>(ConceptoSalarialNomina y)
          where TMyDto : Sueldo
         => y.Codigo == ((int)CTT.ConceptoRetribuciones.BaseSS).ToString();
        private static decimal GetImporte2<TMyDto>(ConceptoSalarialNomina x)
            where TMyDto : Sueldo
         => x.Importe;
        private static bool IsBaseAtNormalizada<TMyDto>(ConceptoDetalleNomina x)
          where TMyDto : Sueldo
         => x.NombreCS == "BASE A.T. NORMALIZADA";
        /// <summary>
        /// Requires both a positive Deduccion and a Codigo equal to the text of one of ten members
        /// drawn from ConceptoAT, ConceptoDesempleo, ConceptoGarantiaSalarial and
        /// ConceptoFormacionProfesional. Because &amp;&amp; short-circuits, any row whose Deduccion
        /// is zero or negative is rejected before a code is compared. For example, a row whose
        /// Codigo matches CuotaATPropia but whose Deduccion is 0 returns false.
        /// </summary>
        private static bool IsCuotaConDeduccion<TMyDto>(ConceptoSalarialNomina x)
          where TMyDto : Sueldo
         => x.Deduccion > 0 && (x.Codigo == ((int)CTT.ConceptoAT.CuotaATPropia).ToString() || x.Codigo == ((int)CTT.ConceptoAT.CuotaATPropiaPeriodoActual).ToString() || x.Codigo == ((int)CTT.ConceptoAT.CuotaATNORTA).ToString() || x.Codigo == ((int)CTT.ConceptoDesempleo.CuotaDesempleoIndefinidoEmpresa).ToString() || x.Codigo == ((int)CTT.ConceptoDesempleo.CuotaDesempleoIndefinidoTrabajador).ToString() || x.Codigo == ((int)CTT.ConceptoDesempleo.CuotaDesempleoIndefinidoBonificadaEmpresa).ToString() || x.Codigo == ((int)CTT.ConceptoDesempleo.CuotaDesempleoIndefinidoBonificadaTrabajador).ToString() || x.Codigo == ((int)CTT.ConceptoGarantiaSalarial.GarantiaSalarialTrabajador).ToString() || x.Codigo == ((int)CTT.ConceptoFormacionProfesional.FormacionProfesionalEmpresa).ToString() || x.Codigo == ((int)CTT.ConceptoFormacionProfesional.FormacionProfesionalTrabajador).ToString());
        /// <summary>
        /// Returns Importe, not Deduccion, so a row accepted by IsCuotaConDeduccion yields its
        /// Importe through this selector.
        /// </summary>
        private static decimal GetImporte3<TMyDto>(ConceptoSalarialNomina x)
          where TMyDto : Sueldo
         => x.Importe;
        /// <summary>
        /// This label has no accent on NOMINA, unlike the "Nómina" label tested next, so the two
        /// names cannot be swapped.
        /// </summary>
        private static bool IsBaseIrpfNomina<TMyDto>(ConceptoDetalleNomina x)
          where TMyDto : Sueldo
         => x.NombreCS == "BASE I.R.P.F. NOMINA";
        /// <summary>
        /// Requires the accented "Nómina"; the unaccented spelling returns false.
        /// </summary>
        private static bool IsSegSocialEmpresaNomina<TMyDto>(ConceptoDetalleNomina x)
          where TMyDto : Sueldo
         => x.NombreCS == "Seg. Social Empresa Nómina";
        /// <summary>
        /// Matches "TOTAL COSTE EMPRESA" in capitals, and case matters.
        /// </summary>
        private static bool IsTotalCosteEmpresa<TMyDto>(ConceptoDetalleNomina x)
          where TMyDto : Sueldo
         => x.NombreCS == "TOTAL COSTE EMPRESA";


        /// <summary>
        /// Matches "Coste TC1"; the trailing digit is part of the label.
        /// </summary>
        private static bool IsCosteTc1<TMyDto>(ConceptoDetalleNomina x)
        where TMyDto : Sueldo
        => x.NombreCS == "Coste TC1";
        /// <summary>
        /// Accepts the same "Coste Diario" label as IsCosteDiario, as do IsCosteDiario3 through
        /// IsCosteDiario7.
        /// </summary>
        private static bool IsCosteDiario2<TMyDto>(ConceptoDetalleNomina x)
            where TMyDto : Sueldo
            => x.NombreCS == "Coste Diario";
        private static bool IsCosteDiario3<TMyDto>(ConceptoDetalleNomina x)
           where TMyDto : Sueldo
           => x.NombreCS == "Coste Diario";
        private static bool IsCosteDiario4<TMyDto>(ConceptoDetalleNomina x)
           where TMyDto : Sueldo
           => x.NombreCS == "Coste Diario";
        private static bool IsCosteDiario5<TMyDto>(ConceptoDetalleNomina x)
           where TMyDto : Sueldo
           => x.NombreCS == "Coste Diario";
        private static bool IsCosteDiario6<TMyDto>(ConceptoDetalleNomina x)
           where TMyDto : Sueldo
           => x.NombreCS == "Coste Diario";
        private static bool IsCosteDiario7<TMyDto>(ConceptoDetalleNomina x)
           where TMyDto : Sueldo
           => x.NombreCS == "Coste Diario";
        /// <summary>
        /// Accepts the same label as IsCosteHoraDevengada.
        /// </summary>
        private static bool IsCosteHoraDevengada2<TMyDto>(ConceptoDetalleNomina x)
          where TMyDto : Sueldo
          => x.NombreCS == "Coste Hora Devengada";
        /// <summary>
        /// True only when Devengo is strictly greater than zero, so both 0 and a negative amount
        /// such as -50 return false.
        /// </summary>
        private static bool IsDevengo<TMyDto>(ConceptoSalarialNomina x)
         where TMyDto : Sueldo
         => x.Devengo > 0;
        /// <summary>
        /// Matches "TOTAL BRUTO"; every numbered IsTotalBruto variant below tests the same text.
        /// </summary>
        private static bool IsTotalBruto<TMyDto>(ConceptoDetalleNomina x)
          where TMyDto : Sueldo
         => x.NombreCS == "TOTAL BRUTO";
        /// <summary>
        /// Only a strictly positive Deduccion passes: 0 gives false, 0.01 gives true.
        /// </summary>
        private static bool IsDeduccion<TMyDto>(ConceptoSalarialNomina x)
         where TMyDto : Sueldo
         => x.Deduccion > 0;
        /// <summary>
        /// "TOTAL DESCUENTO S.S." does not match here because equality is whole-string; that row is
        /// picked by IsTotalDescuentoSs.
        /// </summary>
        private static bool IsTotalDescuento<TMyDto>(ConceptoDetalleNomina x)
         where TMyDto : Sueldo
        => x.NombreCS == "TOTAL DESCUENTO";
        /// <summary>
        /// Matches the longer "TOTAL DESCUENTO S.S." label, and the final dot is required.
        /// </summary>
        private static bool IsTotalDescuentoSs<TMyDto>(ConceptoDetalleNomina x)
            where TMyDto : Sueldo
            => x.NombreCS == "TOTAL DESCUENTO S.S.";
        /// <summary>
        /// Matches "TOTAL NETO"; the numbered IsTotalNeto variants use the same label.
        /// </summary>
        private static bool IsTotalNeto<TMyDto>(ConceptoDetalleNomina x)
            where TMyDto : Sueldo
            => x.NombreCS == "TOTAL NETO";
        private static bool IsTotalBruto2<TMyDto>(ConceptoDetalleNomina x)
            where TMyDto : Sueldo
            => x.NombreCS == "TOTAL BRUTO";
        private static bool IsTotalDescuento2<TMyDto>(ConceptoDetalleNomina x)
          where TMyDto : Sueldo
         => x.NombreCS == "TOTAL DESCUENTO";
        /// <summary>
        /// Applies the same positive-Devengo rule as IsDevengo, as do IsDevengo3 through
        /// IsDevengo5.
        /// </summary>
        private static bool IsDevengo2<TMyDto>(ConceptoSalarialNomina x)
         where TMyDto : Sueldo
         => x.Devengo > 0;
        private static bool IsTotalBruto3<TMyDto>(ConceptoDetalleNomina x)
          where TMyDto : Sueldo
         => x.NombreCS == "TOTAL BRUTO";
        /// <summary>
        /// Applies the same positive-Deduccion rule as IsDeduccion, as do IsDeduccion3 through
        /// IsDeduccion5.
        /// </summary>
        private static bool IsDeduccion2<TMyDto>(ConceptoSalarialNomina x)
         where TMyDto : Sueldo
         => x.Deduccion > 0;
        private static bool IsTotalDescuento3<TMyDto>(ConceptoDetalleNomina x)
         where TMyDto : Sueldo
         => x.NombreCS == "TOTAL DESCUENTO";
        private static bool IsTotalNeto2<TMyDto>(ConceptoDetalleNomina x)
          where TMyDto : Sueldo
         => x.NombreCS == "TOTAL NETO";
        private static bool IsTotalBruto4<TMyDto>(ConceptoDetalleNomina x)
          where TMyDto : Sueldo
         => x.NombreCS == "TOTAL BRUTO";
        private static bool IsTotalDescuento4<TMyDto>(ConceptoDetalleNomina x)
          where TMyDto : Sueldo
         => x.NombreCS == "TOTAL DESCUENTO";
        private static bool IsDevengo3<TMyDto>(ConceptoSalarialNomina x)
          where TMyDto : Sueldo
         => x.Devengo > 0;
        private static bool IsTotalBruto5<TMyDto>(ConceptoDetalleNomina x)
          where TMyDto : Sueldo
         => x.NombreCS == "TOTAL BRUTO";
        private static bool IsDeduccion3<TMyDto>(ConceptoSalarialNomina x)
          where TMyDto : Sueldo
         => x.Deduccion > 0;
        private static bool IsTotalDescuento5<TMyDto>(ConceptoDetalleNomina x)
          where TMyDto : Sueldo
         => x.NombreCS == "TOTAL DESCUENTO";
        private static bool IsTotalDescuentoSs2<TMyDto>(ConceptoDetalleNomina x)
          where TMyDto : Sueldo
         => x.NombreCS == "TOTAL DESCUENTO S.S.";
        private static bool IsTotalNeto3<TMyDto>(ConceptoDetalleNomina x)
          where TMyDto : Sueldo
         => x.NombreCS == "TOTAL NETO";
        private static bool IsTotalBruto6<TMyDto>(ConceptoDetalleNomina x)
          where TMyDto : Sueldo
         => x.NombreCS == "TOTAL BRUTO";
        private static bool IsTotalDescuento6<TMyDto>(ConceptoDetalleNomina x)
          where TMyDto : Sueldo
         => x.NombreCS == "TOTAL DESCUENTO";
        private static bool IsDevengo4<TMyDto>(ConceptoSalarialNomina x)
          where TMyDto : Sueldo
         => x.Devengo > 0;
        private static bool IsTotalBruto7<TMyDto>(ConceptoDetalleNomina x)
          where TMyDto : Sueldo
         => x.NombreCS == "TOTAL BRUTO";
        private static bool IsDeduccion4<TMyDto>(ConceptoSalarialNomina x)
        where TMyDto : Sueldo
        => x.Deduccion > 0;
        private static bool IsTotalDescuento7<TMyDto>(ConceptoDetalleNomina x)
         where TMyDto : Sueldo
         => x.NombreCS == "TOTAL DESCUENTO";
        private static bool IsTotalDescuentoSs3<TMyDto>(ConceptoDetalleNomina x)
          where TMyDto : Sueldo
         => x.NombreCS == "TOTAL DESCUENTO S.S.";
        private static bool IsTotalNeto4<TMyDto>(ConceptoDetalleNomina x)
          where TMyDto : Sueldo
         => x.NombreCS == "TOTAL NETO";
        private static bool IsTotalBruto8<TMyDto>(ConceptoDetalleNomina x)
          where TMyDto : Sueldo
         => x.NombreCS == "TOTAL BRUTO";
        private static bool IsTotalDescuento8<TMyDto>(ConceptoDetalleNomina x)
         where TMyDto : Sueldo
         => x.NombreCS == "TOTAL DESCUENTO";
        private static bool IsDevengo5<TMyDto>(ConceptoSalarialNomina x)
          where TMyDto : Sueldo
         => x.Devengo > 0;
        private static bool IsTotalBruto9<TMyDto>(ConceptoDetalleNomina x)
         where TMyDto : Sueldo
         => x.NombreCS == "TOTAL BRUTO";
        private static bool IsDeduccion5<TMyDto>(ConceptoSalarialNomina x)
         where TMyDto : Sueldo
         => x.Deduccion > 0;
        private static bool IsTotalDescuento9<TMyDto>(ConceptoDetalleNomina x)
         where TMyDto : Sueldo
         => x.NombreCS == "TOTAL DESCUENTO";
        private static bool IsTotalDescuentoSs4<TMyDto>(ConceptoDetalleNomina x)
         where TMyDto : Sueldo
         => x.NombreCS == "TOTAL DESCUENTO S.S.";
        private static bool IsTotalNeto5<TMyDto>(ConceptoDetalleNomina x)
          where TMyDto : Sueldo
         => x.NombreCS == "TOTAL NETO";
        private static bool IsTotalBruto10<TMyDto>(ConceptoDetalleNomina x)
          where TMyDto : Sueldo
         => x.NombreCS == "TOTAL BRUTO";
        private static bool IsTotalDescuento10<TMyDto>(ConceptoDetalleNomina x)
          where TMyDto : Sueldo
         => x.NombreCS == "TOTAL DESCUENTO";
        /// <summary>
        /// Accepts the same label as IsBaseSsNormalizada; IsBaseAtNormalizada2 likewise mirrors
        /// IsBaseAtNormalizada.
        /// </summary>
        private static bool IsBaseSsNormalizada2<TMyDto>(ConceptoDetalleNomina x)
        where TMyDto : Sueldo
        => x.NombreCS == "BASE S.S. NORMALIZADA";
        private static bool IsBaseAtNormalizada2<TMyDto>(ConceptoDetalleNomina x)
          where TMyDto : Sueldo
         => x.NombreCS == "BASE A.T. NORMALIZADA";
        private static bool IsBaseHorasExtra3<TMyDto>(ConceptoDetalleNomina x)
         where TMyDto : Sueldo
         => x.NombreCS == "BASE HORAS EXTRA";
        private static bool IsBaseHorasExtraExtr3<TMyDto>(ConceptoDetalleNomina x)
          where TMyDto : Sueldo
         => x.NombreCS == "BASE HORAS EXTRA EXTR";
        /// <summary>
        /// The label ends in three spaces, and equality keeps them. "PRORRATA PAGAS EXTRAS" without
        /// the spaces, or with a different number of them, returns false.
        /// </summary>
        private static bool IsProrrataPagasExtras<TMyDto>(ConceptoDetalleNomina x)
          where TMyDto : Sueldo
         => x.NombreCS == "PRORRATA PAGAS EXTRAS   ";
        private static bool IsBaseIrpfNomina2<TMyDto>(ConceptoDetalleNomina x)
          where TMyDto : Sueldo
         => x.NombreCS == "BASE I.R.P.F. NOMINA";
        private static bool IsSegSocialEmpresaNomina2<TMyDto>(ConceptoDetalleNomina x)
         where TMyDto : Sueldo
         => x.NombreCS == "Seg. Social Empresa Nómina";
        /// <summary>
        /// Matches "Coste FLC Construcción", and the accented "ó" is required.
        /// </summary>
        private static bool IsCosteFlcConstruccion<TMyDto>(ConceptoDetalleNomina x)
          where TMyDto : Sueldo
         => x.NombreCS == "Coste FLC Construcción";
        /// <summary>
        /// Accepts the same label as IsBonificaciones; the next two tests likewise mirror
        /// IsBonificacionGarantiaJuvenil and IsReduccionSea.
        /// </summary>
        private static bool IsBonificaciones2<TMyDto>(ConceptoDetalleNomina x)
         where TMyDto : Sueldo
         => x.NombreCS == "Bonif. y Reducc. de la Seg. Social";
        private static bool IsBonificacionGarantiaJuvenil2<TMyDto>(ConceptoDetalleNomina x)
          where TMyDto : Sueldo
         => x.NombreCS == "Bonif. Garantía Juvenil";
        private static bool IsReduccionSea2<TMyDto>(ConceptoDetalleNomina x)
          where TMyDto : Sueldo
         => x.NombreCS == "Reduccion SEA";
        /// <summary>
        /// Matches "Base ERE" in mixed case, so "BASE ERE" would return false; IsBaseEre2 tests the
        /// same text.
        /// </summary>
        private static bool IsBaseEre<TMyDto>(ConceptoDetalleNomina x)
            where TMyDto : Sueldo
            => x.NombreCS == "Base ERE";
        private static bool IsBaseEre2<TMyDto>(ConceptoDetalleNomina x)
            where TMyDto : Sueldo
            => x.NombreCS == "Base ERE";
        /// <summary>
        /// Casts the Nomina to Sueldo before reading BCCERE. A Nomina that is not a Sueldo throws
        /// InvalidCastException, and a null Nomina throws NullReferenceException. The value read
        /// passes through Safe() to produce the decimal result.
        /// </summary>
        private static decimal GetBccEre<TMyDto>(Nomina x) where TMyDto : Sueldo
        => ((Sueldo)x).BCCERE.Safe() ;
        /// <summary>
        /// Matches "Exoneración ERE", and the accent is required.
        /// </summary>
        private static bool IsExoneracionEre<TMyDto>(ConceptoDetalleNomina x)
            where TMyDto : Sueldo
            => x.NombreCS == "Exoneración ERE";


    }
}
