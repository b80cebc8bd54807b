/*
 * Defines a fixed catalogue of entities whose descriptions name pension and insurance bodies. Each
 * enum member pairs a stable integer, a five-character code in its Value attribute and a display
 * name in its Description attribute. A field of this type holds the integer in memory, while the
 * code string and display text sit in attributes that other code reads through reflection. Data
 * contract serialization writes the member name. So the name, the integer and the code are three
 * separate identities, and other code may depend on any of them.
 */
using System.Runtime.Serialization;
using Ralrolio.Core.Infraestructure.Utils.DataAnnotations;
using System.ComponentModel;


namespace Ralrolio.Evolution.Laboral.Domain.Enums.Siltra
{
    /// <summary>
    /// [DataContract] on an enum makes DataContractSerializer accept only members marked
    /// [EnumMember]. None of them sets an explicit Value on EnumMember, so each is serialized by
    /// its exact C# member name. Renaming a member therefore changes the serialized text, and
    /// previously written data that used the old name no longer reads back. A value with no marked
    /// member, such as default(T100Enum) which is 0 here, cannot be serialized.
    /// </summary>
    [DataContract]
    public enum T100Enum
    {

        /// <summary>
        /// Numbering starts at 1, so no member has the value 0. A field of this type that was never
        /// assigned holds 0, which matches none of the entries and has no Value or Description
        /// attribute to read.
        /// </summary>
        [EnumMember]
        [Value("G0002")]
        [Description("ABANCA VIDA Y PENSIONES DE SEGUROS Y REASEGUROS S.A.U.")]
        ABANCAVIDAYPENSIONESDESEGUROSYREASEGUROS = 1,
        /// <summary>
        /// In this first group each code is the letter G followed by four digits, and codes and
        /// integers rise together, e.g. G0002 is 1, G0003 is 2 and G0006 is 3. The integer cannot
        /// be derived from the code, because gaps in the codes (G0003 to G0006) are not mirrored in
        /// the integers (2 to 3).
        /// </summary>
        [EnumMember]
        [Value("G0003")]
        [Description("UNICORP VIDA, COMPAÑIA DE SEGUROS Y REASEGUROS, S.A.")]
        UNICORPVIDACOMPAÑIADESEGUROSYREASEGUROS = 2,
        [EnumMember]
        [Value("G0006")]
        [Description("BANKINTER SEGUROS DE VIDA")]
        BANKINTERSEGUROSDEVIDA = 3,
        [EnumMember]
        [Value("G0010")]
        [Description("FIATC, MUTUA DE SEGUROS Y REASEGUROS")]
        FIATCMUTUADESEGUROSYREASEGUROS = 4,
        /// <summary>
        /// Member names may contain non-ASCII letters such as Ñ, which C# accepts in identifiers.
        /// The serialized form is the member name, so any consumer of the serialized text has to
        /// handle that character.
        /// </summary>
        [EnumMember]
        [Value("G0012")]
        [Description("SA NOSTRA COMPAÑIA DE SEGUROS DE VIDA SA")]
        SANOSTRACOMPAÑIADESEGUROSDEVIDA = 5,
        [EnumMember]
        [Value("G0021")]
        [Description("VIDA-CAIXA SA DE SEGUROS Y REASEGUROS, sociedad unipersonal")]
        VIDACAIXASADESEGUROSYREASEGUROS = 6,
        [EnumMember]
        [Value("G0037")]
        [Description("GENERALI ESPAÑA, S.A. DE SEGUROS Y REASEGUROS")]
        GENERALIESPAÑA = 7,
        /// <summary>
        /// Every entry stacks three attributes: EnumMember for serialization, Value for the code
        /// and Description for the display text. An entry added without EnumMember still compiles,
        /// but DataContractSerializer rejects that value when serializing.
        /// </summary>
        [EnumMember]
        [Value("G0048")]
        [Description("CCM VIDA Y PENSIONES S.A. DE SEG.Y REAS.")]
        CCMVIDAYPENSIONES = 8,
        [EnumMember]
        [Value("G0067")]
        [Description("GESPENSION CAMINOS, S.A. E.G.F.P.")]
        GESPENSIONCAMINOS = 9,
        [EnumMember]
        [Value("G0079")]
        [Description("IBERCAJA PENSION,E.G.F.P. , S.A.U.")]
        IBERCAJAPENSION = 10,
        [EnumMember]
        [Value("G0080")]
        [Description("SANTANDER PENSIONES, S.A., E.G.F.P.")]
        SANTANDERPENSIONES = 11,
        [EnumMember]
        [Value("G0082")]
        [Description("BBVA PENSIONES S.A. EGFP")]
        BBVAPENSIONES = 12,
        [EnumMember]
        [Value("G0085")]
        [Description("BANSABADELL PENSIONES, E.G.F.P., S.A.")]
        BANSABADELLPENSIONES = 13,
        [EnumMember]
        [Value("G0091")]
        [Description("MEDIOLANUM PENSIONES, S.A., S.G.F.P.")]
        MEDIOLANUMPENSIONES = 14,
        [EnumMember]
        [Value("G0105")]
        [Description("MUTUALITAT DELS ENGINYERS MPS")]
        MUTUALITATDELSENGINYERSMPS = 15,
        [EnumMember]
        [Value("G0111")]
        [Description("GVC GAESCO PENSIONES,S.A. S.G.F.P.")]
        GVCGAESCOPENSIONES = 16,
        [EnumMember]
        [Value("G0121")]
        [Description("MAPFRE VIDA PENSIONES,E.G.F.P.,S.A")]
        MAPFREVIDAPENSIONES = 17,
        [EnumMember]
        [Value("G0124")]
        [Description("LORETO MUTUA, MUTUALIDAD DE PREVISION SOCIAL")]
        LORETOMUTUAMUTUALIDADDEPREVISIONSOCIAL = 18,
        [EnumMember]
        [Value("G0131")]
        [Description("RGA RURAL PENSIONES S.A. EGFP")]
        RGARURALPENSIONES = 19,
        [EnumMember]
        [Value("G0133")]
        [Description("GESTION DE PREVISIÓN Y PENSIONES EGFP S.A.")]
        GESTIONDEPREVISIONYPENSIONES = 20,
        [EnumMember]
        [Value("G0135")]
        [Description("MUTUACTIVOS PENSIONES SGFP S.A.U")]
        MUTUACTIVOSPENSIONES = 21,
        [EnumMember]
        [Value("G0137")]
        [Description("ARQUIPENSIONES EGFP, S.A.")]
        ARQUIPENSIONESEGFP = 22,
        [EnumMember]
        [Value("G0148")]
        [Description("PREVISION SANITARIA NACIONAL, MUTUA DE SEGUROS A PRIMA FIJA")]
        PREVISIONSANITARIANACIONAL = 23,
        [EnumMember]
        [Value("G0153")]
        [Description("MERCHBANC, E.G.F.P., S.A.")]
        MERCHBANC = 24,
        [EnumMember]
        [Value("G0154")]
        [Description("SEGUROS EL CORTE INGLES VIDA PENSIONES Y REASEGUROS S.A.U.")]
        SEGUROSELCORTEINGLESVIDAPENSIONESYREASEGUROS = 25,
        [EnumMember]
        [Value("G0162")]
        [Description("FONDITEL PENSIONES E.G.F.P.,S.A.")]
        FONDITELPENSIONES = 26,
        [EnumMember]
        [Value("G0172")]
        [Description("TARGOPENSIONES ENTIDAD GESTORA DE FONDOS DE PENSIONES, S.A.U")]
        TARGOPENSIONESENTIDADGESTORADEFONDOSDEPENSIONES = 27,
        [EnumMember]
        [Value("G0177")]
        [Description("AXA PENSIONES,S.A., E.G.F.P.")]
        AXAPENSIONES = 28,
        [EnumMember]
        [Value("G0179")]
        [Description("BESTINVER PENSIONES E.G.F.P. ,S.A")]
        BESTINVERPENSIONES = 29,
        [EnumMember]
        [Value("G0180")]
        [Description("LIBERBANK PENSIONES SGFP SA")]
        LIBERBANKPENSIONESSGFP = 30,
        [EnumMember]
        [Value("G0185")]
        [Description("RENTA 4 PENSIONES, S.A., E.G.F.P.")]
        RENTA4PENSIONES = 31,
        [EnumMember]
        [Value("G0187")]
        [Description("DEUTSCHE ZURICH PENSIONES, ENTIDAD GESTO")]
        DEUTSCHEZURICHPENSIONES = 32,
        [EnumMember]
        [Value("G0190")]
        [Description("NATIONALE-NEDERLANDEN VIDA COMPAÑIA DE SEGUROS Y REASEGUROS, S.A.E")]
        NATIONALENEDERLANDENVIDACOMPAÑIADESEGUROSYREASEGUROS = 33,
        [EnumMember]
        [Value("G0197")]
        [Description("MARCH GESTION DE PENSIONES SGFP, S.A.")]
        MARCHGESTIONDEPENSIONESSGFP = 34,
        [EnumMember]
        [Value("G0198")]
        [Description("PUEYO PENSIONES E.G.F.P., S.A.")]
        PUEYOPENSIONES = 35,
        [EnumMember]
        [Value("G0202")]
        [Description("TREA PENSIONES, E.G.F.P., S.AU.")]
        TREAPENSIONES = 36,
        [EnumMember]
        [Value("G0207")]
        [Description("FINECO PREVISION")]
        FINECOPREVISION = 37,
        [EnumMember]
        [Value("G0211")]
        [Description("SURNE MUTUA DE SEGUROS Y REASEGUROS A PRIMA FIJA")]
        SURNEMUTUADESEGUROSYREASEGUROSAPRIMAFIJA = 38,
        [EnumMember]
        [Value("G0214")]
        [Description("CAJAMARVIDA, S.A. DE SEGUROS Y REASEGUROS")]
        CAJAMARVIDA = 39,
        [EnumMember]
        [Value("G0217")]
        [Description("CAJA LABORAL PENSIONES S.A., G.F.P.")]
        CAJALABORALPENSIONES = 40,
        [EnumMember]
        [Value("G0219")]
        [Description("CASER PENSIONES ENTIDAD GESTORA DE FONDOS DE PENSIONES SA")]
        CASERPENSIONESENTIDADGESTORADEFONDOSDEPENSIONES = 41,
        [EnumMember]
        [Value("G0224")]
        [Description("DUNAS CAPITAL PENSIONES, S.G.F.P., S.A.U.")]
        DUNASCAPITALPENSIONES = 42,
        [EnumMember]
        [Value("G0225")]
        [Description("CAJA INGENIEROS VIDA, COMPAÑIA DE SEGUROS Y REASEGUROS, S.A.")]
        CAJAINGENIEROSVIDA = 43,
        [EnumMember]
        [Value("G0230")]
        [Description("AEGON ESPAÑA, S.A. DE SEGUROS Y REASEGUROS")]
        AEGONESPAÑA = 44,
        [EnumMember]
        [Value("G0231")]
        [Description("LIBERBANK VIDA Y PENSIONES, DE SEGUROS Y REASEGUROS, S.A.")]
        LIBERBANKVIDAYPENSIONES = 45,
        [EnumMember]
        [Value("G0232")]
        [Description("HERMANDAD NACIONAL DE ARQUITECTOS, ARQUITECTOS TECNICOS Y QUIMICOS, MPS")]
        HERMANDADNACIONALDEARQUITECTOS = 46,
        /// <summary>
        /// Unlike its neighbours, this member name is in mixed case. Serialization uses the exact
        /// name, so its serialized text is mixed case too, and code comparing member names must not
        /// assume upper case.
        /// </summary>
        [EnumMember]
        [Value("G0233")]
        [Description("Abante Pensiones EGFP S.A.")]
        AbantePensiones = 47,
        [EnumMember]
        [Value("G0234")]
        [Description("KUTXABANK PENSIONES, E.G.F.P., S.A.U.")]
        KUTXABANKPENSIONES = 48,
        [EnumMember]
        [Value("G0236")]
        [Description("GCO GESTORA DE PENSIONES, EGFP, S.A.")]
        GCOGESTORADEPENSIONES = 49,
        [EnumMember]
        [Value("G0237")]
        [Description("UNION DEL DUERO, COMPAÑIA DE SEGUROS DE VIDA, S.A")]
        UNIONDELDUERO = 50,
        [EnumMember]
        [Value("G0238")]
        [Description("COBAS PENSIONES SGFP SA")]
        COBASPENSIONES = 51,
        /// <summary>
        /// This is the last entry of the G-prefixed group, at 52. The next member jumps to 54, so
        /// no member holds 53. A cast such as (T100Enum)53 compiles but produces a value that
        /// Enum.IsDefined rejects and that carries none of these attributes.
        /// </summary>
        [EnumMember]
        [Value("G0239")]
        [Description("ALLIANZ, COMPAÑIA DE SEGUROS Y REASEGUROS, S.A.")]
        ALLIANZ = 52,
        /// <summary>
        /// From here the codes are five digits with no letter prefix, still ascending (00008,
        /// 00053, 00069 and so on), while the integers keep counting up by one from 54. Codes from
        /// the two groups cannot collide, since every code in the first group starts with G and
        /// every code in this group starts with a digit.
        /// </summary>
        [EnumMember]
        [Value("00008")]
        [Description("MONTEPÍO DEL IGUALATORIO, ENTIDAD DE PREVISIÓN SOCIAL VOLUNTARIA DE EMPLEO")]
        MONTEPIOIGUALATORIO = 54,
        [EnumMember]
        [Value("00053")]
        [Description("ELKARKIDETZA EPSV DE EMPLEO PREFERENTE")]
        ELKARKIDETZAEPSV = 55,
        [EnumMember]
        [Value("00069")]
        [Description("LAGUNARO, ENTIDAD DE PREVISIÓN SOCIAL VOLUNTARIA DE EMPLEO PREFERENTE")]
        LAGUNARO = 56,
        [EnumMember]
        [Value("00081")]
        [Description("CAJA JUAN URRUTIA, EPSV DE EMPLEO")]
        CAJAJUANURRUTIA = 57,
        [EnumMember]
        [Value("00087")]
        [Description("BIHARKO, EPSV DE EMPLEO")]
        BIHARKO = 58,
        [EnumMember]
        [Value("00088")]
        [Description("ENTIDAD DE PREVISIÓN SOCIAL VOLUNTARIA DE EMPLEO ALEJANDRO ECHEVARRIA")]
        ALEJANDROECHEVARRIA = 59,
        [EnumMember]
        [Value("00101")]
        [Description("BIDEPENSION, EPSV DE LA MODALIDAD DE EMPLEO")]
        BIDEPENSION = 60,
        [EnumMember]
        [Value("00105")]
        [Description("KUTXABANK EMPLEO, EPSV DE EMPLEO")]
        KUTXABANKEMPLEO = 61,
        [EnumMember]
        [Value("00110")]
        [Description("ETORPENSION, EPSV DE LA MODALIDAD DE EMPLEO")]
        ETORPENSION = 62,
        [EnumMember]
        [Value("00111")]
        [Description("NORPYME, EPSV DE EMPLEO")]
        NORPYME = 63,
        [EnumMember]
        [Value("00121")]
        [Description("ARABA ETA GASTEIZ AURREZKI KUTXA I EPSV DE EMPLEOPARA EL COLECTIVO DE BENEFICIARIOS POR PENSIONES CAUSADAS")]
        ARABAETAGASTEIZAURREZKIKUTXAIEPSV = 64,
        [EnumMember]
        [Value("00122")]
        [Description("EPSV DE EMPLEO ARABA ETA GASTEIZ AURREZKI KUTXA II PARA EL COLECTIVO DE EMPLEADOS EN ACTIVO E INCORPORADOS ANTES DEL 1 DE ABRIL DE 1990")]
        EPSVDEEMPLEOARABAETAGASTEIZAURREZKIKUTXAII = 65,
        /// <summary>
        /// Descriptions vary widely in length, and this one and a few others run past a hundred
        /// characters. Anything that stores or displays the Description text must not assume a
        /// short fixed width.
        /// </summary>
        [EnumMember]
        [Value("00123")]
        [Description("EPSV DE EMPLEO ARABA ETA GASTEIZ AURREZKI KUTXA III PARA EL COLECTIVO DE EMPLEADOS DE LA CAJA DE AHORROS DE VITORIA Y ÁLAVA INGRESADOS DURANTE EL PERÍODO COMPRENDIDO ENTRE EL 01.04.1990 Y EL 25.10.96")]
        EPSVDEEMPLEOARABAETAGASTEIZAURREZKIKUTXAIII = 66,
        [EnumMember]
        [Value("00124")]
        [Description("LANAUR BAT, ENTIDAD DE PREVISION SOCIAL VOLUNTARIA DE EMPLEO")]
        LANAURBAT = 67,
        [EnumMember]
        [Value("00125")]
        [Description("LANAUR BI, ENTIDAD DE PREVISIÓN SOCIAL VOLUNTARIA DE EMPLEO")]
        LANAURBI = 68,
        [EnumMember]
        [Value("00126")]
        [Description("LANAUR HIRU, ENTIDAD DE PREVISION SOCIAL VOLUNTARIA DE EMPLEO")]
        LANAURHIRU = 69,
        [EnumMember]
        [Value("00127")]
        [Description("GRUPO DE EMPRESAS TUBACEX, ENTIDAD DE PREVISIÓN SOCIAL VOLUNTARIA DE EMPLEO")]
        GRUPODEEMPRESASTUBACEX = 70,
        [EnumMember]
        [Value("00129")]
        [Description("GAUZATU EPSV DE EMPLEO")]
        GAUZATUEPSV = 71,
        [EnumMember]
        [Value("00130")]
        [Description("HAZIA-BBK EPSV DE EMPLEO")]
        HAZIABBKEPSV = 72,
        [EnumMember]
        [Value("00132")]
        [Description("ZAINTZA EPSV DE EMPLEO")]
        ZAINTZAEPSV = 73,
        [EnumMember]
        [Value("00133")]
        [Description("TUBOS REUNIDOS EPSV DE EMPLEO")]
        TUBOSREUNIDOSEPSV = 74,
        [EnumMember]
        [Value("00137")]
        [Description("EPSV DE EMPLEO DEL COLECTIVO DE LOS ANTIGUOS TRABAJADORES DEL BANCO DE VITORIA")]
        EPSVEMPLEOCOLECTIVOANTIGUOSTRABAJADORESBANCOVITORIA = 75,
        /// <summary>
        /// A member name need not echo its Description word for word. Code that needs the display
        /// text should read the Description attribute rather than format the member name.
        /// </summary>
        [EnumMember]
        [Value("00138")]
        [Description("E.P.S.V. GERTAKIZUN")]
        EPSVGERTAKIZUN = 76,
        [EnumMember]
        [Value("00139")]
        [Description("IZARPENSION, EPSV DE LA MODALIDAD DE EMPLEO")]
        IZARPENSION = 77,
        [EnumMember]
        [Value("00178")]
        [Description("GEROA PENTSIOAK EPSV DE EMPLEO PREFERENTE")]
        GEROAPENTSIOAKEPSVEMPLEOPREFERENTE = 78,
        [EnumMember]
        [Value("00199")]
        [Description("ENTIDAD DE PREVISIÓN SOCIAL VOLUNTARIA GARAIZ PREVISIÓN DE EMPLEO")]
        GARAIZ = 79,
        [EnumMember]
        [Value("00207")]
        [Description("PREVISIÓN VIVIENDAS DE VIZCAYA GIZARTEA, EPSV DE EMPLEO")]
        VIZCAYAGIZARTEA = 80,
        [EnumMember]
        [Value("00218")]
        [Description("AROGESTION AHORRO-JUBILACIÓN, ENTIDAD DE PREVISIÓN SOCIAL VOLUNTARIA DE EMPLEO")]
        VOLUNTARIAEMPLEO = 81,
        /// <summary>
        /// Related entities appear as separate members with separate codes and integers (00121,
        /// 00122, 00123 and 00222 here). A lookup by description text alone could match several of
        /// them, so matching by code or by integer is what picks exactly one entry.
        /// </summary>
        [EnumMember]
        [Value("00222")]
        [Description("EPSV DE EMPLEO ARABA ETA GASTEIZ AURREZKI KUTXA IV PARA EL COLECTIVO DE EMPLEADOS Y EMPLEADAS DE LA CAJA DE AHORROS DE VITORIA Y ÁLAVA INGRESADOS/AS A PARTIR DEL 25 OCTUBRE DE 1996")]
        EPSVARABAETAGASTEIZ = 82,
        [EnumMember]
        [Value("00226")]
        [Description("EPSV DE EMPLEO TRABAJADORES DE PRODUCTOS TUBULARES")]
        EPSVPRODUCTOSTABULARES = 83,
        [EnumMember]
        [Value("00234")]
        [Description("GENERALI EMPLEO, EPSV DE EMPLEO")]
        EPSVGENERALIEMPLEO = 84,
        [EnumMember]
        [Value("00241")]
        [Description("GEROCAIXA PYME, EPSV DE EMPLEO")]
        EPSVGEROCAIXAPYME = 85,
        [EnumMember]
        [Value("00242")]
        [Description("SVRNE LAN, EPSV DE EMPLEO")]
        EPSVSVRNELAN = 86,
        [EnumMember]
        [Value("00245")]
        [Description("IRAUPEN-ARRETA, ENTIDAD DE PREVISION SOCIAL VOLUNTARIA DE EMPLEO")]
        IRAUPENARRETA = 87,
        [EnumMember]
        [Value("00246")]
        [Description("SANTANDER PREVISIÓN COLECTIVA, ENTIDAD DE PREVISIÓN SOCIAL VOLUNTARIA DE EMPLEO")]
        SANTANDERPREVISIONCOLECTIVA = 88,
        [EnumMember]
        [Value("00256")]
        [Description("GEROKOA LAN, EPSV DE EMPLEO")]
        EPSVGEROKOALAN = 89,
        [EnumMember]
        [Value("00260")]
        [Description("ITZARRI, EPSV DE EMPLEO")]
        EPSVITZARRI = 90,
        [EnumMember]
        [Value("00281")]
        [Description("RURAL PENSIÓN XXI EMPLEO, EPSV")]
        EPSVRURAL = 91,
        [EnumMember]
        [Value("00282")]
        [Description("MAPFRE VIDA EMPLEO, EPSV")]
        SPSVMAPFRE = 92,
        [EnumMember]
        [Value("00283")]
        [Description("BANSABADELL PREVISION EMPRESAS, EPSV DE EMPLEO")]
        BANSABADELLEPSV = 93,
        /// <summary>
        /// The final member holds the highest integer, 94, and the highest code in its group,
        /// 00285. C# allows the trailing comma after it, so a new entry can be appended below
        /// without touching this line. Giving such an entry 95 and a code above 00285 keeps the
        /// ascending order that both codes and integers follow throughout the list.
        /// </summary>
        [EnumMember]
        [Value("00285")]
        [Description("ETORKIZUNA EPSV DE EMPLEO")]
        ETORKIZUMAEPSV = 94,
    }



}
