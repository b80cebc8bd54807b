/*
 * Defines the variables a payroll listing can show, as a serializable enum where each member
 * carries a short label through System.ComponentModel's DescriptionAttribute. The DataContract and
 * EnumMember attributes let members cross data contract serialization by name, while each
 * underlying integer comes from declaration order, starting at 0 for TotalBruto. Nothing here
 * computes a value, and any code that turns a member into its label has to read the attribute by
 * reflection.
 */
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Business.Compiler.CompilerFormula
{
    /// <summary>
    /// Report variables for payroll listings. The Description text is the column label shown to
    /// users, and the member name is what gets serialized. Because the values are implicit, new
    /// members go at the end only.
    /// </summary>
    [DataContract]
    public enum VariableListadoEnum
    {
        /// <summary>
        /// The Description strings hold abbreviated labels, so two members must not share a label
        /// or the columns cannot be told apart.
        /// </summary>
        [Description("Total Bruto")]
        [EnumMember]
        TotalBruto,
        /// <summary>
        /// Values count up by one from TotalBruto at 0, so this member is 1. The four members after
        /// it carry the same deduction split under the Nómina, Finiquito, Atrasos and Liquidaciones
        /// labels.
        /// </summary>
        [Description("Desc. SS.")]
        [EnumMember]
        DescuentoSeguridadSocial,
        [Description("Desc. SS. Nómina")]
        [EnumMember]
        DescuentoSeguridadSocialNomina,
        [Description("Desc. SS. Finiquito")]
        [EnumMember]
        DescuentoSeguridadSocialFiniquito,
        [Description("Desc. SS. Atrasos")]
        [EnumMember]
        DescuentoSeguridadSocialAtraso,
        [Description("Desc. SS. Liquidaciones")]
        [EnumMember]
        DescuentoSeguridadSocialLiquidacion,
        [Description("Desc. I.R.P.F")]
        [EnumMember]
        DescuentoIRPF,
        [Description("Total Otros Desc.")]
        [EnumMember]
        TotalOtrosDescuentos,
        [Description("Pagos Deleg")]
        [EnumMember]
        PagosDelegados,
        [Description("Total Neto")]
        [EnumMember]
        TotalNeto,
        /// <summary>
        /// The Norm labels mark normalized bases; the vacation versions at 165 and 168 are separate
        /// members, not the same base with a flag.
        /// </summary>
        [Description("Base S.S Norm")]
        [EnumMember]
        BaseSeguridadSocialNormalizada,
        [Description("Base A.T Norm")]
        [EnumMember]
        BaseAccidenteTrabajoNormalizada,
        [Description("Base S.S Norm. Vac")]
        [EnumMember]
        BaseSeguridadSocialVacacionesNormalizada,
        [Description("Base A.T Norm. Vac.")]
        [EnumMember]
        BaseAccidenteTrabajoVacacionesNormalizada,
        [Description("Prorr. Pagas Extras")]
        [EnumMember]
        ProrrataPagasExtras,
        [Description("Base I.R.P.F.")]
        [EnumMember]
        BaseIRPF,
        [Description("Base I.R.P.F. Especie")]
        [EnumMember]
        BaseIRPFEspecie,
        /// <summary>
        /// Unlike the amounts around it, this member's label starts with %, so it names a rate
        /// rather than a money total.
        /// </summary>
        [Description("% I.R.P.F")]
        [EnumMember]
        PorcentajeIRPF,
        [Description("S.S Empresa")]
        [EnumMember]
        SeguridadSocialEmpresa,
        [Description("S.S Empr. Nómina")]
        [EnumMember]
        SeguridadSocialEmpresaNomina,
        /// <summary>
        /// The member name has no Empresa in it, but its label, S.S Empr. Vacaciones, groups it
        /// with the employer contribution members on either side.
        /// </summary>
        [Description("S.S Empr. Vacaciones")]
        [EnumMember]
        SeguridadSocialVacaciones,
        [Description("S.S Empr. Atrasos")]
        [EnumMember]
        SeguridadSocialAtrasos,
        [Description("S.S Empr. Liquidaciones")]
        [EnumMember]
        SeguridadSocialLiquidaciones,
        [Description("Coste FLC Constr.")]
        [EnumMember]
        CosteFLCConstruccion,
        [Description("Total Indm. INSS")]
        [EnumMember]
        TotalIndemnizacionINSS,
        [Description("Total Bonif.")]
        [EnumMember]
        TotalBonificacion,
        [Description("Total Form.")]
        [EnumMember]
        TotalFormacion,
        /// <summary>
        /// This member, Recargo and TotalCosteEmpresa sit together as the employer cost block,
        /// before the per-day and per-hour cost members that follow.
        /// </summary>
        [Description("Coste TC1")]
        [EnumMember]
        CosteTC1,
        [Description("Recargo")]
        [EnumMember]
        Recargo,
        [Description("Total Coste Empr.")]
        [EnumMember]
        TotalCosteEmpresa,
        [Description("Coste Diario")]
        [EnumMember]
        CosteDiario,
        [Description("Coste Hora Deven.")]
        [EnumMember]
        CosteHoraDevengada,
        [Description("Bonif. y Reducc. de la Seg. Social")]
        [EnumMember]
        BonificacionReduccionSeguridadSocial,
        [Description("Bonif. Garantía Juvenil")]
        [EnumMember]
        BonificacionGarantiaJuvenil,
        [Description("Reduccion SEA")]
        [EnumMember]
        ReduccionSEA,
        [Description("Base ERE")]
        [EnumMember]
        BaseERE,
        [Description("Exoneración ERE")]
        [EnumMember]
        ExoneracionERE,
        [Description("Formación Presencial")]
        [EnumMember]
        FormacionPresencial,
        [Description("Formación a Distancia")]
        [EnumMember]
        FormacionDistancia,
        [Description("Formación Tutoría")]
        [EnumMember]
        FormacionTutoria,
        [Description("Formación Continua")]
        [EnumMember]
        FormacionContinua,
        /// <summary>
        /// TotalDescuentoIRPFEspecie has value 41, and TotalDescuentoIRPF right after it has 42.
        /// </summary>
        [Description("Desc. I.R.P.F Especie")]
        [EnumMember]
        TotalDescuentoIRPFEspecie,
        /// <summary>
        /// Unlike DescuentoIRPF, this total includes the in-kind withholding from
        /// TotalDescuentoIRPFEspecie, so listing both of them counts the in-kind part twice.
        /// </summary>
        [Description("Total Desc. I.R.P.F (incluido IRPF especie)")]
        [EnumMember]
        TotalDescuentoIRPF,
        /// <summary>
        /// SMI is value 43; its label is just the abbreviation, with no expanded text.
        /// </summary>
        [Description("SMI")]
        [EnumMember]
        SMI,
        [Description("Prorr. Paga de Verano")]
        [EnumMember]
        ProrrataPagaVerano,
        [Description("Prorr. Paga de Navidad")]
        [EnumMember]
        ProrrataPagaNavidad,
        /// <summary>
        /// The Act and Ant labels differ only in their last word, so a column that truncates labels
        /// would show these two the same.
        /// </summary>
        [Description("Prorr. Paga de Beneficios Act")]
        [EnumMember]
        ProrrataPagaBeneficiosAct,
        [Description("Prorr. Paga de Beneficios Ant")]
        [EnumMember]
        ProrrataPagaBeneficiosAnt,
        /// <summary>
        /// The three Especial members are numbered 1 to 3 in both name and label, with values 48,
        /// 49 and 50.
        /// </summary>
        [Description("Prorr. Paga Especial 1")]
        [EnumMember]
        ProrrataPagaEspecial1,
        [Description("Prorr. Paga Especial 2")]
        [EnumMember]
        ProrrataPagaEspecial2,
        [Description("Prorr. Paga Especial 3")]
        [EnumMember]
        ProrrataPagaEspecial3,
        [Description("Reducción Prácticas")]
        [EnumMember]
        ReduccionPracticas,
        [Description("Reducción Plan Pension Empleo")]
        [EnumMember]
        ReduccionPlanPension,
        /// <summary>
        /// BaseIRPFAnualCalculado is the last of 54 members, with value 53, so a member appended
        /// after it gets 54.
        /// </summary>
        [Description("Base IRPF anual calculado")]
        [EnumMember]
        BaseIRPFAnualCalculado
    }
}
