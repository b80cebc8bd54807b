/*
 * Maps 251 countries, territories and special nationality categories to a readable Spanish name
 * and a three-digit code string, held as Description and Value attributes on the members of
 * T12Enum. The enum has no logic of its own, so any code that uses the text or the code has to
 * read these attributes by reflection. Each entry has three separate identities: its implicit
 * integer, which is its declaration position, its member name, and its Value string. They don't
 * convert into one another, and each one changes under a different kind of edit.
 */
using Ralrolio.Core.Infraestructure.Utils.DataAnnotations;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Enums.Siltra
{
    /// <summary>
    /// DataContractSerializer accepts the type because of DataContract here and EnumMember on each
    /// member. No EnumMember sets its own Value, so an entry is written out by its member name.
    /// Renaming a member changes the serialized output. Editing a Description or a Value attribute
    /// does not.
    /// </summary>
    [DataContract]
    public enum T12Enum
    {
        /// <summary>
        /// No member has an explicit number, so the compiler numbers them from zero in declaration
        /// order: AFGANISTAN is 0, ALBANIA 1, ANTARTIDA 2. So default(T12Enum), an unassigned field
        /// of this type and a stored zero all mean AFGANISTAN, not "unknown". Inserting a member
        /// anywhere above the end adds one to the integer of every member after it.
        /// </summary>
        [EnumMember]
        [Description("AFGANISTAN")]
        [Value("004")]
        AFGANISTAN,
        /// <summary>
        /// Value strings keep their leading zeros. AFGANISTAN's is "004" and ALBANIA's is "008",
        /// while their integers are 0 and 1. Parsing a Value gives 4 or 8, and it matches the
        /// stored text again only after padding back to three digits.
        /// </summary>
        [EnumMember]
        [Description("ALBANIA")]
        [Value("008")]
        ALBANIA,
        /// <summary>
        /// Member names drop the spaces, punctuation and most accents of their Description.
        /// ANTARTIDA is described as "ANTÁRTIDA" and SAMOAAMERICANA as "SAMOA AMERICANA". Looking
        /// up by name and looking up by description are therefore separate operations: Enum.Parse
        /// with either description text fails.
        /// </summary>
        [EnumMember]
        [Description("ANTÁRTIDA")]
        [Value("010")]
        ANTARTIDA,
        [EnumMember]
        [Description("ARGELIA")]
        [Value("012")]
        ARGELIA,
        [EnumMember]
        [Description("SAMOA AMERICANA")]
        [Value("016")]
        SAMOAAMERICANA,
        [EnumMember]
        [Description("ANDORRA")]
        [Value("020")]
        ANDORRA,
        [EnumMember]
        [Description("ANGOLA")]
        [Value("024")]
        ANGOLA,
        [EnumMember]
        [Description("ANTIGUA Y BARBUDA")]
        [Value("028")]
        ANTIGUAYBARBUDA,
        [EnumMember]
        [Description("AZERBAYAN")]
        [Value("031")]
        AZERBAYAN,
        /// <summary>
        /// Members are declared in ascending Value order, not in alphabetical order of description.
        /// AZERBAYAN ("031") comes before ARGENTINA ("032"), and ARMENIA ("051") sits between
        /// BANGLADESH and BARBADOS. Because of this, comparing two members as integers orders them
        /// the same way as comparing their Value strings, but only while each member stays at its
        /// numeric place.
        /// </summary>
        [EnumMember]
        [Description("ARGENTINA")]
        [Value("032")]
        ARGENTINA,
        [EnumMember]
        [Description("AUSTRALIA")]
        [Value("036")]
        AUSTRALIA,
        [EnumMember]
        [Description("AUSTRIA")]
        [Value("040")]
        AUSTRIA,
        [EnumMember]
        [Description("BAHAMAS")]
        [Value("044")]
        BAHAMAS,
        [EnumMember]
        [Description("BAHREIN")]
        [Value("048")]
        BAHREIN,
        [EnumMember]
        [Description("BANGLADESH")]
        [Value("050")]
        BANGLADESH,
        [EnumMember]
        [Description("ARMENIA")]
        [Value("051")]
        ARMENIA,
        [EnumMember]
        [Description("BARBADOS")]
        [Value("052")]
        BARBADOS,
        /// <summary>
        /// Descriptions keep their accented capitals, as in "BÉLGICA", while the member name is
        /// BELGICA. An accent-sensitive text comparison therefore finds no description equal to
        /// "BELGICA", and Enum.Parse finds no name equal to "BÉLGICA".
        /// </summary>
        [EnumMember]
        [Description("BÉLGICA")]
        [Value("056")]
        BELGICA,
        [EnumMember]
        [Description("BERMUDAS")]
        [Value("060")]
        BERMUDAS,
        [EnumMember]
        [Description("BUTAN")]
        [Value("064")]
        BUTAN,
        [EnumMember]
        [Description("BOLIVIA")]
        [Value("068")]
        BOLIVIA,
        /// <summary>
        /// The hyphen in "BOSNIA-HERZEGOVINA" and the parentheses in "BOUVET (ISLA)" are removed
        /// from the member names, giving BOSNIAHERZEGOVINA and BOUVETISLA. The qualifier in
        /// parentheses ends up joined to the end of the name.
        /// </summary>
        [EnumMember]
        [Description("BOSNIA-HERZEGOVINA")]
        [Value("070")]
        BOSNIAHERZEGOVINA,
        [EnumMember]
        [Description("BOTSWANA")]
        [Value("072")]
        BOTSWANA,
        [EnumMember]
        [Description("BOUVET (ISLA)")]
        [Value("074")]
        BOUVETISLA,
        [EnumMember]
        [Description("BRASIL")]
        [Value("076")]
        BRASIL,
        [EnumMember]
        [Description("BELICE")]
        [Value("084")]
        BELICE,
        [EnumMember]
        [Description("OC. INDICO (TERRITORIO BRITÁNICO)")]
        [Value("086")]
        OCINDICOTERRITORIOBRITANICO,
        [EnumMember]
        [Description("SALOMON (ISLAS)")]
        [Value("090")]
        SALOMONISLAS,
        [EnumMember]
        [Description("ISLAS VÍRGENES BRITÁNICAS")]
        [Value("092")]
        ISLASVIRGENESBRITANICAS,
        [EnumMember]
        [Description("BRUNEI DARUSSALAM)")]
        [Value("096")]
        BRUNEIDARUSSALAM,
        [EnumMember]
        [Description("BULGARIA")]
        [Value("100")]
        BULGARIA,
        [EnumMember]
        [Description("MYANMAR")]
        [Value("104")]
        MYANMAR,
        [EnumMember]
        [Description("BURUNDI")]
        [Value("108")]
        BURUNDI,
        [EnumMember]
        [Description("BIELORRUSIA")]
        [Value("112")]
        BIELORRUSIA,
        [EnumMember]
        [Description("CAMBOYA")]
        [Value("116")]
        CAMBOYA,
        [EnumMember]
        [Description("CAMERÚN")]
        [Value("120")]
        CAMERUN,
        [EnumMember]
        [Description("CANADÁ")]
        [Value("124")]
        CANADA,
        [EnumMember]
        [Description("CABO VERDE")]
        [Value("132")]
        CABOVERDE,
        [EnumMember]
        [Description("CAIMANES  (ISLAS)")]
        [Value("136")]
        CAIMANESISLAS,
        /// <summary>
        /// This name keeps the accented Ú, while REPUBLICACHECA and REPUBLICADEMOLDAVIA further
        /// down do not. DOMINICANAREPÚBLICA, LÍBANO, SANTOTOMASYPRÍNCIPE and ESPAÑA also keep an
        /// accented letter. C# identifiers accept Unicode letters, so nameof, Enum.ToString,
        /// Enum.Parse and the serialized name all use these exact accented spellings.
        /// </summary>
        [EnumMember]
        [Description("REPÚBLICA CENTROAFRICANA")]
        [Value("140")]
        REPÚBLICACENTROAFRICANA,
        [EnumMember]
        [Description("SRI LANKA")]
        [Value("144")]
        SRILANKA,
        [EnumMember]
        [Description("CHAD")]
        [Value("148")]
        CHAD,
        [EnumMember]
        [Description("CHILE")]
        [Value("152")]
        CHILE,
        [EnumMember]
        [Description("CHINA")]
        [Value("156")]
        CHINA,
        /// <summary>
        /// Some descriptions contain commas, parentheses, periods or hyphens, as in "TAIWAN,
        /// PROVINCIA DE  CHINA", "COREA NORTE (REPÚBLICA DEMOCRÁTICA)" and "MACEDONIA TERR. ANT.
        /// REP. YUGOSLAVA". A text format that splits on any of these characters would cut such
        /// descriptions into pieces.
        /// </summary>
        [EnumMember]
        [Description("TAIWAN, PROVINCIA DE  CHINA")]
        [Value("158")]
        TAIWANPROVINCIACHINA,
        [EnumMember]
        [Description("CHRISTMAS (ISLAS)")]
        [Value("162")]
        CHRISTMASISLAS,
        [EnumMember]
        [Description("COCOS (ISLAS)")]
        [Value("166")]
        COCOSISLAS,
        [EnumMember]
        [Description("COLOMBIA")]
        [Value("170")]
        COLOMBIA,
        [EnumMember]
        [Description("COMORES")]
        [Value("174")]
        COMORES,
        /// <summary>
        /// Values are not evenly spaced. COMORES "174" and MAYOTTE "175" are adjacent, and then
        /// CONGO jumps to "178". Each Value is written out literally, not computed from its
        /// position, so a member's integer can't be worked out from its code, and its code can't be
        /// worked out from its integer.
        /// </summary>
        [EnumMember]
        [Description("MAYOTTE")]
        [Value("175")]
        MAYOTTE,
        [EnumMember]
        [Description("CONGO")]
        [Value("178")]
        CONGO,
        [EnumMember]
        [Description("ZAIRE")]
        [Value("180")]
        ZAIRE,
        [EnumMember]
        [Description("COOK (ISLAS)")]
        [Value("184")]
        COOKISLAS,
        [EnumMember]
        [Description("COSTA RICA")]
        [Value("188")]
        COSTARICA,
        [EnumMember]
        [Description("CROACIA")]
        [Value("191")]
        CROACIA,
        [EnumMember]
        [Description("CUBA")]
        [Value("192")]
        CUBA,
        [EnumMember]
        [Description("CHIPRE")]
        [Value("196")]
        CHIPRE,
        [EnumMember]
        [Description("REPÚBLICA CHECA")]
        [Value("203")]
        REPUBLICACHECA,
        [EnumMember]
        [Description("BENIN")]
        [Value("204")]
        BENIN,
        [EnumMember]
        [Description("DINAMARCA")]
        [Value("208")]
        DINAMARCA,
        [EnumMember]
        [Description("DOMINICA")]
        [Value("212")]
        DOMINICA,
        [EnumMember]
        [Description("DOMINICANA (REPÚBLICA)")]
        [Value("214")]
        DOMINICANAREPÚBLICA,
        [EnumMember]
        [Description("ECUADOR")]
        [Value("218")]
        ECUADOR,
        [EnumMember]
        [Description("EL SALVADOR")]
        [Value("222")]
        ELSALVADOR,
        [EnumMember]
        [Description("GUINEA ECUATORIAL")]
        [Value("226")]
        GUINEAECUATORIAL,
        [EnumMember]
        [Description("ETIOPÍA")]
        [Value("231")]
        ETIOPIA,
        [EnumMember]
        [Description("ERITREA")]
        [Value("232")]
        ERITREA,
        [EnumMember]
        [Description("ESTONIA")]
        [Value("233")]
        ESTONIA,
        [EnumMember]
        [Description("ISLAS FEROE")]
        [Value("234")]
        ISLASFEROE,
        [EnumMember]
        [Description("FALKLAND O MALVINAS")]
        [Value("238")]
        FALKLANDOMALVINAS,
        [EnumMember]
        [Description("GEORGIA DEL SUR E ISLAS SANDWICH")]
        [Value("239")]
        GEORGIADELSUREISLASSANDWICH,
        [EnumMember]
        [Description("FIDJI")]
        [Value("242")]
        FIDJI,
        [EnumMember]
        [Description("FINLANDIA")]
        [Value("246")]
        FINLANDIA,
        /// <summary>
        /// FRANCIA has integer 73 and Value "250". Casting the number 250, or passing "250" to
        /// Enum.Parse, which accepts numeric strings, gives DESCONOCIDOCONCONVENIO, the member
        /// whose integer is 250, not FRANCIA. Turning a Value back into a member means matching it
        /// against the Value attributes.
        /// </summary>
        [EnumMember]
        [Description("FRANCIA")]
        [Value("250")]
        FRANCIA,
        [EnumMember]
        [Description("GUAYANA FRANCESA ")]
        [Value("254")]
        GUAYANAFRANCESA,
        [EnumMember]
        [Description("POLINESIA FRANCESA")]
        [Value("258")]
        POLINESIAFRANCESA,
        [EnumMember]
        [Description("TIERRAS AUSTRALES FRANCESAS")]
        [Value("260")]
        TIERRASAUSTRALESFRANCESAS,
        [EnumMember]
        [Description("DJIBUTI")]
        [Value("262")]
        DJIBUTI,
        [EnumMember]
        [Description("GABÓN")]
        [Value("266")]
        GABON,
        [EnumMember]
        [Description("GEORGIA")]
        [Value("268")]
        GEORGIA,
        [EnumMember]
        [Description("GAMBIA")]
        [Value("270")]
        GAMBIA,
        [EnumMember]
        [Description("PALESTINA")]
        [Value("275")]
        PALESTINA,
        [EnumMember]
        [Description("ALEMANIA")]
        [Value("276")]
        ALEMANIA,
        [EnumMember]
        [Description("GHANA")]
        [Value("288")]
        GHANA,
        [EnumMember]
        [Description("GIBRALTAR")]
        [Value("292")]
        GIBRALTAR,
        [EnumMember]
        [Description("KIRIBATI")]
        [Value("296")]
        KIRIBATI,
        [EnumMember]
        [Description("GRECIA")]
        [Value("300")]
        GRECIA,
        [EnumMember]
        [Description("GROENLANDIA")]
        [Value("304")]
        GROENLANDIA,
        [EnumMember]
        [Description("GRANADA")]
        [Value("308")]
        GRANADA,
        [EnumMember]
        [Description("GUADALUPE")]
        [Value("312")]
        GUADALUPE,
        [EnumMember]
        [Description("GUAM")]
        [Value("316")]
        GUAM,
        [EnumMember]
        [Description("GUATEMALA")]
        [Value("320")]
        GUATEMALA,
        /// <summary>
        /// The description "GUINEA" is also the start of "GUINEA ECUATORIAL" and "GUINEA BISSAU".
        /// Likewise "GEORGIA" begins "GEORGIA DEL SUR E ISLAS SANDWICH". A lookup by prefix or by
        /// contains can return more than one member here, so only a whole-string comparison picks a
        /// single entry.
        /// </summary>
        [EnumMember]
        [Description("GUINEA")]
        [Value("324")]
        GUINEA,
        [EnumMember]
        [Description("GUAYANA")]
        [Value("328")]
        GUAYANA,
        [EnumMember]
        [Description("HAITI")]
        [Value("332")]
        HAITI,
        [EnumMember]
        [Description("HEARD Y MC DONALD (ISLAS)")]
        [Value("334")]
        HEARDYMCDONALDISLAS,
        [EnumMember]
        [Description("VATICANO (CIUDAD)")]
        [Value("336")]
        VATICANOCIUDAD,
        [EnumMember]
        [Description("HONDURAS")]
        [Value("340")]
        HONDURAS,
        [EnumMember]
        [Description("HONG KONG")]
        [Value("344")]
        HONGKONG,
        [EnumMember]
        [Description("HUNGRÍA")]
        [Value("348")]
        HUNGRIA,
        [EnumMember]
        [Description("ISLANDIA")]
        [Value("352")]
        ISLANDIA,
        [EnumMember]
        [Description("INDIA")]
        [Value("356")]
        INDIA,
        [EnumMember]
        [Description("INDONESIA")]
        [Value("360")]
        INDONESIA,
        [EnumMember]
        [Description("IRÁN")]
        [Value("364")]
        IRAN,
        [EnumMember]
        [Description("IRAQ")]
        [Value("368")]
        IRAQ,
        [EnumMember]
        [Description("IRLANDA")]
        [Value("372")]
        IRLANDA,
        [EnumMember]
        [Description("ISRAEL")]
        [Value("376")]
        ISRAEL,
        [EnumMember]
        [Description("ITALIA")]
        [Value("380")]
        ITALIA,
        [EnumMember]
        [Description("COSTA DE MARFIL")]
        [Value("384")]
        COSTADEMARFIL,
        [EnumMember]
        [Description("JAMAICA")]
        [Value("388")]
        JAMAICA,
        [EnumMember]
        [Description("JAPÓN")]
        [Value("392")]
        JAPON,
        [EnumMember]
        [Description("KAZAKSTAN")]
        [Value("398")]
        KAZAKSTAN,
        [EnumMember]
        [Description("JORDANIA")]
        [Value("400")]
        JORDANIA,
        [EnumMember]
        [Description("KENIA")]
        [Value("404")]
        KENIA,
        [EnumMember]
        [Description("COREA NORTE (REPÚBLICA DEMOCRÁTICA)")]
        [Value("408")]
        COREANORTEREPUBLICADEMOCRATICA,
        [EnumMember]
        [Description("COREA SUR (REPÚBLICA)")]
        [Value("410")]
        COREASURREPUBLICA,
        [EnumMember]
        [Description("KUWAIT")]
        [Value("414")]
        KUWAIT,
        [EnumMember]
        [Description("KIRGHIZISTAN")]
        [Value("417")]
        KIRGHIZISTAN,
        [EnumMember]
        [Description("LAOS (REPÚBLICA DEMOCRÁTICA POPULAR)")]
        [Value("418")]
        LAOSREPUBLICADEMOCRATICAPOPULAR,
        /// <summary>
        /// Enum.Parse with "LIBANO" fails because this name keeps the accented Í. Its description
        /// "LÍBANO" and its name are spelled the same here, unlike most entries.
        /// </summary>
        [EnumMember]
        [Description("LÍBANO")]
        [Value("422")]
        LÍBANO,
        [EnumMember]
        [Description("LESOTHO")]
        [Value("426")]
        LESOTHO,
        [EnumMember]
        [Description("LETONIA")]
        [Value("428")]
        LETONIA,
        [EnumMember]
        [Description("LIBERIA")]
        [Value("430")]
        LIBERIA,
        [EnumMember]
        [Description("LIBIA (JAMAHIRIYA ÁRABE)")]
        [Value("434")]
        LIBIAJAMAHIRIYAARABE,
        [EnumMember]
        [Description("LIECHTENSTEIN")]
        [Value("438")]
        LIECHTENSTEIN,
        [EnumMember]
        [Description("LITUANIA")]
        [Value("440")]
        LITUANIA,
        [EnumMember]
        [Description("LUXEMBURGO")]
        [Value("442")]
        LUXEMBURGO,
        [EnumMember]
        [Description("MACAO")]
        [Value("446")]
        MACAO,
        [EnumMember]
        [Description("MADAGASCAR")]
        [Value("450")]
        MADAGASCAR,
        [EnumMember]
        [Description("MALAWI")]
        [Value("454")]
        MALAWI,
        [EnumMember]
        [Description("MALASIA")]
        [Value("458")]
        MALASIA,
        [EnumMember]
        [Description("MALDIVAS (ISLAS)")]
        [Value("462")]
        MALDIVASISLAS,
        [EnumMember]
        [Description("MALI")]
        [Value("466")]
        MALI,
        [EnumMember]
        [Description("MALTA")]
        [Value("470")]
        MALTA,
        [EnumMember]
        [Description("MARTINICA")]
        [Value("474")]
        MARTINICA,
        [EnumMember]
        [Description("MAURITANIA")]
        [Value("478")]
        MAURITANIA,
        [EnumMember]
        [Description("MAURICIO")]
        [Value("480")]
        MAURICIO,
        [EnumMember]
        [Description("MÉJICO")]
        [Value("484")]
        MEJICO,
        [EnumMember]
        [Description("MÓNACO")]
        [Value("492")]
        MONACO,
        [EnumMember]
        [Description("MONGOLIA")]
        [Value("496")]
        MONGOLIA,
        [EnumMember]
        [Description("REPÚBLICA DE MOLDAVIA")]
        [Value("498")]
        REPUBLICADEMOLDAVIA,
        [EnumMember]
        [Description("MONTENEGRO")]
        [Value("499")]
        MONTENEGRO,
        /// <summary>
        /// Every Value has exactly three digits, so comparing them as strings agrees with comparing
        /// them as numbers: "499" sorts before "500" either way. A shorter code such as "99" would
        /// sort after "500" as a string, because '9' is greater than '5'.
        /// </summary>
        [EnumMember]
        [Description("MONTSERRAT")]
        [Value("500")]
        MONTSERRAT,
        [EnumMember]
        [Description("MARRUECOS")]
        [Value("504")]
        MARRUECOS,
        [EnumMember]
        [Description("MOZAMBIQUE")]
        [Value("508")]
        MOZAMBIQUE,
        [EnumMember]
        [Description("OMÁN")]
        [Value("512")]
        OMAN,
        [EnumMember]
        [Description("NAMIBIA")]
        [Value("516")]
        NAMIBIA,
        [EnumMember]
        [Description("NAURU")]
        [Value("520")]
        NAURU,
        [EnumMember]
        [Description("NEPAL")]
        [Value("524")]
        NEPAL,
        [EnumMember]
        [Description("PAÍSES BAJOS")]
        [Value("528")]
        PAISESBAJOS,
        [EnumMember]
        [Description("CURAZAO")]
        [Value("531")]
        CURAZAO,
        [EnumMember]
        [Description("ARUBA")]
        [Value("533")]
        ARUBA,
        [EnumMember]
        [Description("SINT MARTEEN")]
        [Value("534")]
        SINTMARTEEN,
        [EnumMember]
        [Description("BONAIRE, SAINT EAUSTATIUS Y SABA")]
        [Value("535")]
        BONAIRESAINTEAUSTATIUSYSABA,
        [EnumMember]
        [Description("NUEVA CALEDONIA Y DEPENDENCIAS")]
        [Value("540")]
        NUEVACALEDONIAYDEPENDENCIAS,
        [EnumMember]
        [Description("VANUATU")]
        [Value("548")]
        VANUATU,
        [EnumMember]
        [Description("NUEVA ZELANDA")]
        [Value("554")]
        NUEVAZELANDA,
        [EnumMember]
        [Description("NICARAGUA")]
        [Value("558")]
        NICARAGUA,
        [EnumMember]
        [Description("NÍGER")]
        [Value("562")]
        NIGER,
        [EnumMember]
        [Description("NIGERIA")]
        [Value("566")]
        NIGERIA,
        [EnumMember]
        [Description("NIUE")]
        [Value("570")]
        NIUE,
        [EnumMember]
        [Description("NORFOLK (ISLA)")]
        [Value("574")]
        NORFOLKISLA,
        [EnumMember]
        [Description("NORUEGA")]
        [Value("578")]
        NORUEGA,
        [EnumMember]
        [Description("ISLAS MARIANAS DEL NORTE")]
        [Value("580")]
        ISLASMARIANASDELNORTE,
        /// <summary>
        /// The periods in "E.E.U.U." are dropped from the name, which gives
        /// ISLASMENORESALEJADASEEUU. A name built by stripping punctuation from a description only
        /// lines up with members whose accents were stripped too.
        /// </summary>
        [EnumMember]
        [Description("ISLAS MENORES ALEJADAS E.E.U.U.")]
        [Value("581")]
        ISLASMENORESALEJADASEEUU,
        [EnumMember]
        [Description("MICRONESIA")]
        [Value("583")]
        MICRONESIA,
        [EnumMember]
        [Description("ISLAS MARSHALL")]
        [Value("584")]
        ISLASMARSHALL,
        [EnumMember]
        [Description("PALAU")]
        [Value("585")]
        PALAU,
        [EnumMember]
        [Description("PAKISTAN")]
        [Value("586")]
        PAKISTAN,
        [EnumMember]
        [Description("PANAMÁ")]
        [Value("591")]
        PANAMA,
        [EnumMember]
        [Description("PAPUA-NUEVA GUINEA")]
        [Value("598")]
        PAPUANUEVAGUINEA,
        [EnumMember]
        [Description("PARAGUAY")]
        [Value("600")]
        PARAGUAY,
        [EnumMember]
        [Description("PERÚ")]
        [Value("604")]
        PERU,
        [EnumMember]
        [Description("FILIPINAS")]
        [Value("608")]
        FILIPINAS,
        [EnumMember]
        [Description("PITCAIRN")]
        [Value("612")]
        PITCAIRN,
        [EnumMember]
        [Description("POLONIA")]
        [Value("616")]
        POLONIA,
        [EnumMember]
        [Description("PORTUGAL")]
        [Value("620")]
        PORTUGAL,
        [EnumMember]
        [Description("GUINEA BISSAU")]
        [Value("624")]
        GUINEABISSAU,
        [EnumMember]
        [Description("TIMOR ORIENTAL")]
        [Value("626")]
        TIMORORIENTAL,
        [EnumMember]
        [Description("PUERTO RICO")]
        [Value("630")]
        PUERTORICO,
        [EnumMember]
        [Description("QATAR")]
        [Value("634")]
        QATAR,
        [EnumMember]
        [Description("REUNIÓN")]
        [Value("638")]
        REUNION,
        [EnumMember]
        [Description("RUMANÍA")]
        [Value("642")]
        RUMANIA,
        [EnumMember]
        [Description("FEDERACIÓN DE RUSIA")]
        [Value("643")]
        FEDERACIONDERUSIA,
        [EnumMember]
        [Description("RUANDA")]
        [Value("646")]
        RUANDA,
        [EnumMember]
        [Description("SANTA HELENA")]
        [Value("654")]
        SANTAHELENA,
        [EnumMember]
        [Description("SAN CRISTÓBAL Y NIEVES")]
        [Value("659")]
        SANCRISTOBALYNIEVES,
        [EnumMember]
        [Description("ANGUILA")]
        [Value("660")]
        ANGUILA,
        [EnumMember]
        [Description("SANTA LUCÍA")]
        [Value("662")]
        SANTALUCIA,
        [EnumMember]
        [Description("SAN PEDRO Y MIQUELON")]
        [Value("666")]
        SANPEDROYMIQUELON,
        [EnumMember]
        [Description("SAN VICENTE Y GRANADINAS")]
        [Value("670")]
        SANVICENTEYGRANADINAS,
        [EnumMember]
        [Description("SAN MARINO")]
        [Value("674")]
        SANMARINO,
        [EnumMember]
        [Description("SANTO TOMÁS Y PRÍNCIPE")]
        [Value("678")]
        SANTOTOMASYPRÍNCIPE,
        [EnumMember]
        [Description("ARABIA SAUDÍ")]
        [Value("682")]
        ARABIASAUDI,
        [EnumMember]
        [Description("SENEGAL")]
        [Value("686")]
        SENEGAL,
        [EnumMember]
        [Description("SERBIA")]
        [Value("688")]
        SERBIA,
        [EnumMember]
        [Description("SEYCHELLES")]
        [Value("690")]
        SEYCHELLES,
        [EnumMember]
        [Description("SIERRA LEONA")]
        [Value("694")]
        SIERRALEONA,
        [EnumMember]
        [Description("SINGAPUR")]
        [Value("702")]
        SINGAPUR,
        [EnumMember]
        [Description("ESLOVAQUIA")]
        [Value("703")]
        ESLOVAQUIA,
        [EnumMember]
        [Description("VIETNAN")]
        [Value("704")]
        VIETNAN,
        [EnumMember]
        [Description("ESLOVENIA")]
        [Value("705")]
        ESLOVENIA,
        [EnumMember]
        [Description("SOMALIA")]
        [Value("706")]
        SOMALIA,
        [EnumMember]
        [Description("REPÚBLICA DE SUDÁFRICA")]
        [Value("710")]
        REPUBLICADESUDAFRICA,
        [EnumMember]
        [Description("ZINBABWE")]
        [Value("716")]
        ZINBABWE,
        /// <summary>
        /// ESPAÑA has integer 205 and Value "724". Casting 724, or calling Enum.Parse("724"), gives
        /// a value that no member declares. For that value Enum.IsDefined returns false, ToString
        /// returns "724", and reflection finds no Description or Value attribute to read.
        /// </summary>
        [EnumMember]
        [Description("ESPAÑA")]
        [Value("724")]
        ESPAÑA,
        [EnumMember]
        [Description("SUDÁN DEL SUR")]
        [Value("728")]
        SUDANDELSUR,
        [EnumMember]
        [Description("SUDÁN")]
        [Value("729")]
        SUDAN,
        [EnumMember]
        [Description("SAHARA OCCIDENTAL")]
        [Value("732")]
        SAHARAOCCIDENTAL,
        [EnumMember]
        [Description("SURIMAN")]
        [Value("740")]
        SURIMAN,
        [EnumMember]
        [Description("SVALBARD E ISLA JUAN MAYEN")]
        [Value("744")]
        SVALBARDEISLAJUANMAYEN,
        [EnumMember]
        [Description("SWAZILANDIA")]
        [Value("748")]
        SWAZILANDIA,
        [EnumMember]
        [Description("SUECIA")]
        [Value("752")]
        SUECIA,
        [EnumMember]
        [Description("SUIZA")]
        [Value("756")]
        SUIZA,
        [EnumMember]
        [Description("SIRIA (REPÚBLICA ÁRABE)")]
        [Value("760")]
        SIRIAREPUBLICAARABE,
        [EnumMember]
        [Description("TADJIKISTAN")]
        [Value("762")]
        TADJIKISTAN,
        [EnumMember]
        [Description("TAILANDIA")]
        [Value("764")]
        TAILANDIA,
        [EnumMember]
        [Description("TOGO")]
        [Value("768")]
        TOGO,
        [EnumMember]
        [Description("TOKELAU")]
        [Value("772")]
        TOKELAU,
        [EnumMember]
        [Description("TONGA")]
        [Value("776")]
        TONGA,
        [EnumMember]
        [Description("TRINIDAD Y TOBAGO")]
        [Value("780")]
        TRINIDADYTOBAGO,
        [EnumMember]
        [Description("EMIRATOS ÁRABES UNIDOS")]
        [Value("784")]
        EMIRATOSARABESUNIDOS,
        [EnumMember]
        [Description("TÚNEZ")]
        [Value("788")]
        TUNEZ,
        [EnumMember]
        [Description("TURQUÍA")]
        [Value("792")]
        TURQUIA,
        [EnumMember]
        [Description("TURKMENISTAN")]
        [Value("795")]
        TURKMENISTAN,
        [EnumMember]
        [Description("TURKS Y CAICOS (ISLAS)")]
        [Value("796")]
        TURKSYCAICOSISLAS,
        [EnumMember]
        [Description("TUVALU")]
        [Value("798")]
        TUVALU,
        [EnumMember]
        [Description("UGANDA")]
        [Value("800")]
        UGANDA,
        [EnumMember]
        [Description("UCRANIA")]
        [Value("804")]
        UCRANIA,
        [EnumMember]
        [Description("MACEDONIA TERR. ANT. REP. YUGOSLAVA")]
        [Value("807")]
        MACEDONIATERRANTREPYUGOSLAVA,
        [EnumMember]
        [Description("EGIPTO")]
        [Value("818")]
        EGIPTO,
        [EnumMember]
        [Description("REINO UNIDO")]
        [Value("826")]
        REINOUNIDO,
        /// <summary>
        /// ISLAS DE CANAL ("830") and its parts GUERNSEY ("831") and JERSEY ("832") are separate
        /// members. Nothing in the enum links the group to its parts, so a value set to one of them
        /// never compares equal to another.
        /// </summary>
        [EnumMember]
        [Description("ISLAS DE CANAL")]
        [Value("830")]
        ISLASDECANAL,
        [EnumMember]
        [Description("GUERNSEY")]
        [Value("831")]
        GUERNSEY,
        [EnumMember]
        [Description("JERSEY")]
        [Value("832")]
        JERSEY,
        [EnumMember]
        [Description("ISLA DE MAN")]
        [Value("833")]
        ISLADEMAN,
        [EnumMember]
        [Description("REPÚBLICA UNIDA DE TANZANIA")]
        [Value("834")]
        REPUBLICAUNIDADETANZANIA,
        /// <summary>
        /// ESTADOSUNIDOS has integer 237 and Value "840", another case where the integer and the
        /// code differ. Each of the two identifies the entry only in its own lookup path.
        /// </summary>
        [EnumMember]
        [Description("ESTADOS UNIDOS")]
        [Value("840")]
        ESTADOSUNIDOS,
        [EnumMember]
        [Description("VÍRGENES DE E.E.U.U (ISLAS)")]
        [Value("850")]
        VIRGENESDEEEUUISLAS,
        [EnumMember]
        [Description("BURKINA FASO")]
        [Value("854")]
        BURKINAFASO,
        [EnumMember]
        [Description("URUGUAY")]
        [Value("858")]
        URUGUAY,
        [EnumMember]
        [Description("UZBEKISTAN")]
        [Value("860")]
        UZBEKISTAN,
        [EnumMember]
        [Description("VENEZUELA")]
        [Value("862")]
        VENEZUELA,
        [EnumMember]
        [Description("WALLIS Y FUTUNA (ISLAS)")]
        [Value("876")]
        WALLISYFUTUNAISLAS,
        [EnumMember]
        [Description("SAMOA")]
        [Value("882")]
        SAMOA,
        [EnumMember]
        [Description("YEMEN")]
        [Value("887")]
        YEMEN,
        [EnumMember]
        [Description("ZAMBIA")]
        [Value("894")]
        ZAMBIA,
        /// <summary>
        /// The last four members are categories, not territories: stateless persons, unknown
        /// country, and unknown country without or with an agreement. Their Values "952" to "955"
        /// lie above the highest country Value, "894", and they hold integers 247 to 250. Sorting
        /// by either the integer or the Value therefore places them after every country.
        /// </summary>
        [EnumMember]
        [Description("APÁTRIDAS")]
        [Value("952")]
        APATRIDAS,
        /// <summary>
        /// There are three distinct "unknown" members. Code that means "no known country" has to
        /// choose one of them explicitly, because the default of this enum is AFGANISTAN and not
        /// any of these.
        /// </summary>
        [EnumMember]
        [Description("PAÍS DESCONOCIDO")]
        [Value("953")]
        PAISDESCONOCIDO,
        [EnumMember]
        [Description("DESCONOCIDO SIN CONVENIO")]
        [Value("954")]
        DESCONOCIDOSINCONVENIO,
        /// <summary>
        /// This is the last member, with integer 250 and Value "955". C# allows the trailing comma
        /// after it, so a new member can be added below without editing this line. Adding at the
        /// end leaves every existing integer unchanged and keeps Values ascending as long as the
        /// new code is higher than "955".
        /// </summary>
        [EnumMember]
        [Description("DESCONOCIDO CON CONVENIO")]
        [Value("955")]
        DESCONOCIDOCONCONVENIO,
    }
}
