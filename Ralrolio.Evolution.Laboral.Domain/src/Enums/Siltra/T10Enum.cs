/*
 * Lists the collaborating mutual insurers and related bodies of the SILTRA network, giving each
 * member a display text through Description and a three-digit string code through Value.
 * DataContract and EnumMember mark the enum so that data-contract serialization writes members by
 * name. Integer values follow declaration order, so MCMUTUAL is 0 while its code is "001".
 */
using System.ComponentModel;
using System.Runtime.Serialization;
using Ralrolio.Core.Infraestructure.Utils.DataAnnotations;

namespace Ralrolio.Evolution.Laboral.Domain.Enums.Siltra
{
    /// <summary>
    /// Codificación de las posibles mutuas colaboradoras dentro de la RED SILTRA.
    /// Referencia a la tabla TC016
    /// </summary>
    [DataContract]
    public enum T10Enum
    {
        /// <summary>
        /// Codes are zero-padded to three digits, and "001" and "1" are different strings, so the
        /// padding must be kept when codes are matched.
        /// </summary>
        [EnumMember, Description("MC-MUTUAL"), Value("001")]
        MCMUTUAL,
        
        [EnumMember, Description("MUTUALIA"), Value("002")]
        MUTUALIA,
        
        [EnumMember, Description("ACTIVA MUTUA 2008"), Value("003")]
        ACTIVAMUTUA2008,
        
        /// <summary>
        /// Codes skip numbers, so this member is integer 3 but has code "007", and a member's
        /// integer cannot be turned into its code by arithmetic.
        /// </summary>
        [EnumMember, Description("MUTUA MONTAÑESA"), Value("007")]
        MUTUAMONTAÑESA,
        
        [EnumMember, Description("MUTUA UNIVERSAL MUGENAT"), Value("010")]
        MUTUAUNIVERSALMUGENAT,
        
        [EnumMember, Description("M.A.Z."), Value("011")]
        MAZ,
        
        [EnumMember, Description("UMIVALE"), Value("015")]
        UMIVALE,
        
        [EnumMember, Description("MUTUA NAVARRA"), Value("021")]
        MUTUANAVARRA,
        
        [EnumMember, Description("MUTUA INTERCOMARCAL"), Value("039")]
        MUTUAINTERCOMARCAL,
        
        [EnumMember, Description("F.R.E.M.A.P."), Value("061")]
        FREMAP,
        
        [EnumMember, Description("SOLIMAT"), Value("072")]
        SOLIMAT,
        
        [EnumMember, Description("MUTUA DE ANDALUCÍA Y DE CEUTA (CESMA)"), Value("115")]
        MUTUAANDALUCIAYCEUTACESMA,
        
        [EnumMember, Description("A.S.E.P.E.Y.O"), Value("151")]
        ASEPEYO,
        
        [EnumMember, Description("MUTUA BALEAR"), Value("183")]
        MUTUABALEAR,
        
        [EnumMember, Description("UNIÓN DE MUTUAS UNIMAT"), Value("267")]
        UNIONMUTUASUNIMAT,
        
        [EnumMember, Description("M.A.C. MUTUA DE ACCIDENTES CANARIA"), Value("272")]
        MACMUTUAACCIDENTESCANARIA,
        
        [EnumMember, Description("IBERMUTUA"), Value("274")]
        IBERMUTUA,
        
        [EnumMember, Description("FRATERNIDAD-MUPRESPA"), Value("275")]
        FRATERNIDADMUPRESPA,
        
        [EnumMember, Description("EGARSAT"), Value("276")]
        EGARSAT,
        
        /// <summary>
        /// From here on the codes name bodies other than mutual insurers: 666 a collaborating
        /// company, 777 the INSS, 888 the Instituto Social de la Marina and 999 a company excluded
        /// from IT.
        /// </summary>
        [EnumMember, Description("EMPRESA COLABORADORA"), Value("666")]
        EMPRESACOLABORADORA,
        
        [EnumMember, Description("I.N.S.S."), Value("777")]
        INSS,
        
        [EnumMember, Description("INSTITUTO SOCIAL DE LA MARINA"), Value("888")]
        INSTITUTOSOCIALMARINA,
        
        [EnumMember, Description(" EMPRESA EXCLUIDA DE IT"), Value("999")]
        EMPRESAEXCLUIDAIT
    }
}
