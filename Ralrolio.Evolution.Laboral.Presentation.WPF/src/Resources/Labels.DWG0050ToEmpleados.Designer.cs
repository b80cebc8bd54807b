namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Resources {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    public partial class Labels {
        
        public static string DWG0050 {
            get {
                return ResourceManager.GetString("DWG0050", resourceCulture);
            }
        }
        
        public static string DWG0051 {
            get {
                return ResourceManager.GetString("DWG0051", resourceCulture);
            }
        }
        
        public static string DWG0052 {
            get {
                return ResourceManager.GetString("DWG0052", resourceCulture);
            }
        }
        
        public static string DWG0053 {
            get {
                return ResourceManager.GetString("DWG0053", resourceCulture);
            }
        }
        
        public static string DWG0101 {
            get {
                return ResourceManager.GetString("DWG0101", resourceCulture);
            }
        }
        
        public static string DWG0102 {
            get {
                return ResourceManager.GetString("DWG0102", resourceCulture);
            }
        }
        
        public static string DWG0103 {
            get {
                return ResourceManager.GetString("DWG0103", resourceCulture);
            }
        }
        
        public static string DWG0104 {
            get {
                return ResourceManager.GetString("DWG0104", resourceCulture);
            }
        }
        
        public static string DWG0105 {
            get {
                return ResourceManager.GetString("DWG0105", resourceCulture);
            }
        }
        
        public static string DWG0107 {
            get {
                return ResourceManager.GetString("DWG0107", resourceCulture);
            }
        }
        
        public static string DWG0108 {
            get {
                return ResourceManager.GetString("DWG0108", resourceCulture);
            }
        }
        
        public static string DWG0109 {
            get {
                return ResourceManager.GetString("DWG0109", resourceCulture);
            }
        }
        
        public static string DWG0110 {
            get {
                return ResourceManager.GetString("DWG0110", resourceCulture);
            }
        }
        
        public static string DWG0111 {
            get {
                return ResourceManager.GetString("DWG0111", resourceCulture);
            }
        }
        
        public static string DWG0112 {
            get {
                return ResourceManager.GetString("DWG0112", resourceCulture);
            }
        }
        
        public static string DWG0113 {
            get {
                return ResourceManager.GetString("DWG0113", resourceCulture);
            }
        }
        
        public static string DWG0114 {
            get {
                return ResourceManager.GetString("DWG0114", resourceCulture);
            }
        }
        
        public static string DWG0115 {
            get {
                return ResourceManager.GetString("DWG0115", resourceCulture);
            }
        }
        
        public static string DWG0116 {
            get {
                return ResourceManager.GetString("DWG0116", resourceCulture);
            }
        }
        
        public static string DWG0117 {
            get {
                return ResourceManager.GetString("DWG0117", resourceCulture);
            }
        }
        
        public static string DWG0118 {
            get {
                return ResourceManager.GetString("DWG0118", resourceCulture);
            }
        }
        
        public static string DWG0119 {
            get {
                return ResourceManager.GetString("DWG0119", resourceCulture);
            }
        }
        
        public static string DWG0120 {
            get {
                return ResourceManager.GetString("DWG0120", resourceCulture);
            }
        }
        
        public static string DWT0001 {
            get {
                return ResourceManager.GetString("DWT0001", resourceCulture);
            }
        }
        
        public static string DWT0002 {
            get {
                return ResourceManager.GetString("DWT0002", resourceCulture);
            }
        }
        
        public static string DWT0003 {
            get {
                return ResourceManager.GetString("DWT0003", resourceCulture);
            }
        }
        
        public static string DWT0006 {
            get {
                return ResourceManager.GetString("DWT0006", resourceCulture);
            }
        }
        
        public static string DWT0007 {
            get {
                return ResourceManager.GetString("DWT0007", resourceCulture);
            }
        }
        
        public static string DWT0008 {
            get {
                return ResourceManager.GetString("DWT0008", resourceCulture);
            }
        }
        
        public static string DWT0009 {
            get {
                return ResourceManager.GetString("DWT0009", resourceCulture);
            }
        }
        
        public static string DWT0010 {
            get {
                return ResourceManager.GetString("DWT0010", resourceCulture);
            }
        }
        
        public static string DWT0011 {
            get {
                return ResourceManager.GetString("DWT0011", resourceCulture);
            }
        }
        
        public static string DWT0012 {
            get {
                return ResourceManager.GetString("DWT0012", resourceCulture);
            }
        }
        
        public static string DWT0014 {
            get {
                return ResourceManager.GetString("DWT0014", resourceCulture);
            }
        }
        
        public static string DWT0015 {
            get {
                return ResourceManager.GetString("DWT0015", resourceCulture);
            }
        }
        
        public static string DWT0016 {
            get {
                return ResourceManager.GetString("DWT0016", resourceCulture);
            }
        }
        
        public static string DWT0017 {
            get {
                return ResourceManager.GetString("DWT0017", resourceCulture);
            }
        }
        
        public static string DWT0018 {
            get {
                return ResourceManager.GetString("DWT0018", resourceCulture);
            }
        }
        
        public static string DWT0019 {
            get {
                return ResourceManager.GetString("DWT0019", resourceCulture);
            }
        }
        
        public static string DWT0020 {
            get {
                return ResourceManager.GetString("DWT0020", resourceCulture);
            }
        }
        
        public static string DWT0021 {
            get {
                return ResourceManager.GetString("DWT0021", resourceCulture);
            }
        }
        
        public static string DWT0030 {
            get {
                return ResourceManager.GetString("DWT0030", resourceCulture);
            }
        }
        
        public static string DWT0031 {
            get {
                return ResourceManager.GetString("DWT0031", resourceCulture);
            }
        }
        
        public static string DWT0032 {
            get {
                return ResourceManager.GetString("DWT0032", resourceCulture);
            }
        }
        
        public static string DWT0034 {
            get {
                return ResourceManager.GetString("DWT0034", resourceCulture);
            }
        }
        
        public static string DWT0036 {
            get {
                return ResourceManager.GetString("DWT0036", resourceCulture);
            }
        }
        
        public static string DWT0037 {
            get {
                return ResourceManager.GetString("DWT0037", resourceCulture);
            }
        }
        
        public static string DWT0040 {
            get {
                return ResourceManager.GetString("DWT0040", resourceCulture);
            }
        }
        
        public static string DWT0041 {
            get {
                return ResourceManager.GetString("DWT0041", resourceCulture);
            }
        }
        
        public static string DWT0042 {
            get {
                return ResourceManager.GetString("DWT0042", resourceCulture);
            }
        }
        
        public static string DWT0043 {
            get {
                return ResourceManager.GetString("DWT0043", resourceCulture);
            }
        }
        
        public static string DWT0045 {
            get {
                return ResourceManager.GetString("DWT0045", resourceCulture);
            }
        }
        
        public static string DWT0046 {
            get {
                return ResourceManager.GetString("DWT0046", resourceCulture);
            }
        }
        
        public static string DWT0049 {
            get {
                return ResourceManager.GetString("DWT0049", resourceCulture);
            }
        }
        
        public static string DWT0050 {
            get {
                return ResourceManager.GetString("DWT0050", resourceCulture);
            }
        }
        
        public static string DWT0051 {
            get {
                return ResourceManager.GetString("DWT0051", resourceCulture);
            }
        }
        
        public static string DWT0052 {
            get {
                return ResourceManager.GetString("DWT0052", resourceCulture);
            }
        }
        
        public static string DWT0053 {
            get {
                return ResourceManager.GetString("DWT0053", resourceCulture);
            }
        }
        
        public static string DWT0054 {
            get {
                return ResourceManager.GetString("DWT0054", resourceCulture);
            }
        }
        
        public static string DWT0055 {
            get {
                return ResourceManager.GetString("DWT0055", resourceCulture);
            }
        }
        
        public static string DWT0056 {
            get {
                return ResourceManager.GetString("DWT0056", resourceCulture);
            }
        }
        
        public static string DWT0057 {
            get {
                return ResourceManager.GetString("DWT0057", resourceCulture);
            }
        }
        
        public static string DWT0058 {
            get {
                return ResourceManager.GetString("DWT0058", resourceCulture);
            }
        }
        
        public static string DWT0059 {
            get {
                return ResourceManager.GetString("DWT0059", resourceCulture);
            }
        }
        
        public static string DWT0060 {
            get {
                return ResourceManager.GetString("DWT0060", resourceCulture);
            }
        }
        
        public static string DWT0061 {
            get {
                return ResourceManager.GetString("DWT0061", resourceCulture);
            }
        }
        
        public static string DWT0062 {
            get {
                return ResourceManager.GetString("DWT0062", resourceCulture);
            }
        }
        
        public static string DWT0063 {
            get {
                return ResourceManager.GetString("DWT0063", resourceCulture);
            }
        }
        
        public static string DWT0064 {
            get {
                return ResourceManager.GetString("DWT0064", resourceCulture);
            }
        }
        
        public static string DWT0065 {
            get {
                return ResourceManager.GetString("DWT0065", resourceCulture);
            }
        }
        
        public static string DWT0067 {
            get {
                return ResourceManager.GetString("DWT0067", resourceCulture);
            }
        }
        
        public static string DWT0068 {
            get {
                return ResourceManager.GetString("DWT0068", resourceCulture);
            }
        }
        
        public static string DWT0069 {
            get {
                return ResourceManager.GetString("DWT0069", resourceCulture);
            }
        }
        
        public static string DWT0071 {
            get {
                return ResourceManager.GetString("DWT0071", resourceCulture);
            }
        }
        
        public static string DWT0072 {
            get {
                return ResourceManager.GetString("DWT0072", resourceCulture);
            }
        }
        
        public static string DWT0073 {
            get {
                return ResourceManager.GetString("DWT0073", resourceCulture);
            }
        }
        
        public static string DWT0074 {
            get {
                return ResourceManager.GetString("DWT0074", resourceCulture);
            }
        }
        
        public static string DWT0075 {
            get {
                return ResourceManager.GetString("DWT0075", resourceCulture);
            }
        }
        
        public static string DWT0077 {
            get {
                return ResourceManager.GetString("DWT0077", resourceCulture);
            }
        }
        
        public static string DWT0078 {
            get {
                return ResourceManager.GetString("DWT0078", resourceCulture);
            }
        }
        
        public static string DWT0082 {
            get {
                return ResourceManager.GetString("DWT0082", resourceCulture);
            }
        }
        
        public static string DWT0084 {
            get {
                return ResourceManager.GetString("DWT0084", resourceCulture);
            }
        }
        
        public static string DWT0085 {
            get {
                return ResourceManager.GetString("DWT0085", resourceCulture);
            }
        }
        
        public static string DWT0086 {
            get {
                return ResourceManager.GetString("DWT0086", resourceCulture);
            }
        }
        
        public static string DWT0087 {
            get {
                return ResourceManager.GetString("DWT0087", resourceCulture);
            }
        }
        
        public static string DWT0088 {
            get {
                return ResourceManager.GetString("DWT0088", resourceCulture);
            }
        }
        
        public static string DWT0089 {
            get {
                return ResourceManager.GetString("DWT0089", resourceCulture);
            }
        }
        
        public static string DWT0090 {
            get {
                return ResourceManager.GetString("DWT0090", resourceCulture);
            }
        }
        
        public static string DWT0091 {
            get {
                return ResourceManager.GetString("DWT0091", resourceCulture);
            }
        }
        
        public static string DWT0092 {
            get {
                return ResourceManager.GetString("DWT0092", resourceCulture);
            }
        }
        
        public static string DWT0093 {
            get {
                return ResourceManager.GetString("DWT0093", resourceCulture);
            }
        }
        
        public static string DWT0094 {
            get {
                return ResourceManager.GetString("DWT0094", resourceCulture);
            }
        }
        
        public static string DWT0095 {
            get {
                return ResourceManager.GetString("DWT0095", resourceCulture);
            }
        }
        
        public static string DWT0096 {
            get {
                return ResourceManager.GetString("DWT0096", resourceCulture);
            }
        }
        
        public static string DWT0097 {
            get {
                return ResourceManager.GetString("DWT0097", resourceCulture);
            }
        }
        
        public static string DWT0098 {
            get {
                return ResourceManager.GetString("DWT0098", resourceCulture);
            }
        }
        
        public static string DWT0145 {
            get {
                return ResourceManager.GetString("DWT0145", resourceCulture);
            }
        }
        
        public static string DWT0146 {
            get {
                return ResourceManager.GetString("DWT0146", resourceCulture);
            }
        }
        
        public static string DWT0147 {
            get {
                return ResourceManager.GetString("DWT0147", resourceCulture);
            }
        }
        
        public static string DWT0148 {
            get {
                return ResourceManager.GetString("DWT0148", resourceCulture);
            }
        }
        
        public static string DWT0149 {
            get {
                return ResourceManager.GetString("DWT0149", resourceCulture);
            }
        }
        
        public static string DWT0150 {
            get {
                return ResourceManager.GetString("DWT0150", resourceCulture);
            }
        }
        
        public static string DWT0151 {
            get {
                return ResourceManager.GetString("DWT0151", resourceCulture);
            }
        }
        
        public static string DWT0152 {
            get {
                return ResourceManager.GetString("DWT0152", resourceCulture);
            }
        }
        
        public static string DWT0153 {
            get {
                return ResourceManager.GetString("DWT0153", resourceCulture);
            }
        }
        
        public static string DWT0154 {
            get {
                return ResourceManager.GetString("DWT0154", resourceCulture);
            }
        }
        
        public static string DWT0155 {
            get {
                return ResourceManager.GetString("DWT0155", resourceCulture);
            }
        }
        
        public static string DWT0156 {
            get {
                return ResourceManager.GetString("DWT0156", resourceCulture);
            }
        }
        
        public static string DWT0157 {
            get {
                return ResourceManager.GetString("DWT0157", resourceCulture);
            }
        }
        
        public static string DWT0158 {
            get {
                return ResourceManager.GetString("DWT0158", resourceCulture);
            }
        }
        
        public static string DWT0159 {
            get {
                return ResourceManager.GetString("DWT0159", resourceCulture);
            }
        }
        
        public static string DWT0160 {
            get {
                return ResourceManager.GetString("DWT0160", resourceCulture);
            }
        }
        
        public static string DWT0161 {
            get {
                return ResourceManager.GetString("DWT0161", resourceCulture);
            }
        }
        
        public static string DWT0162 {
            get {
                return ResourceManager.GetString("DWT0162", resourceCulture);
            }
        }
        
        public static string DWT0163 {
            get {
                return ResourceManager.GetString("DWT0163", resourceCulture);
            }
        }
        
        public static string DWT0164 {
            get {
                return ResourceManager.GetString("DWT0164", resourceCulture);
            }
        }
        
        public static string DWT0165 {
            get {
                return ResourceManager.GetString("DWT0165", resourceCulture);
            }
        }
        
        public static string DWT0166 {
            get {
                return ResourceManager.GetString("DWT0166", resourceCulture);
            }
        }
        
        public static string DWT0167 {
            get {
                return ResourceManager.GetString("DWT0167", resourceCulture);
            }
        }
        
        public static string DWT0168 {
            get {
                return ResourceManager.GetString("DWT0168", resourceCulture);
            }
        }
        
        public static string DWT0169 {
            get {
                return ResourceManager.GetString("DWT0169", resourceCulture);
            }
        }
        
        public static string DWT0170 {
            get {
                return ResourceManager.GetString("DWT0170", resourceCulture);
            }
        }
        
        public static string DWT0171 {
            get {
                return ResourceManager.GetString("DWT0171", resourceCulture);
            }
        }
        
        public static string DWT0172 {
            get {
                return ResourceManager.GetString("DWT0172", resourceCulture);
            }
        }
        
        public static string DWT0173 {
            get {
                return ResourceManager.GetString("DWT0173", resourceCulture);
            }
        }
        
        public static string DWT0174 {
            get {
                return ResourceManager.GetString("DWT0174", resourceCulture);
            }
        }
        
        public static string DWT0175 {
            get {
                return ResourceManager.GetString("DWT0175", resourceCulture);
            }
        }
        
        public static string DWT0176 {
            get {
                return ResourceManager.GetString("DWT0176", resourceCulture);
            }
        }
        
        public static string DWT0177 {
            get {
                return ResourceManager.GetString("DWT0177", resourceCulture);
            }
        }
        
        public static string DWT0178 {
            get {
                return ResourceManager.GetString("DWT0178", resourceCulture);
            }
        }
        
        public static string DWT0179 {
            get {
                return ResourceManager.GetString("DWT0179", resourceCulture);
            }
        }
        
        public static string DWT0180 {
            get {
                return ResourceManager.GetString("DWT0180", resourceCulture);
            }
        }
        
        public static string DWT0181 {
            get {
                return ResourceManager.GetString("DWT0181", resourceCulture);
            }
        }
        
        public static string DWT0182 {
            get {
                return ResourceManager.GetString("DWT0182", resourceCulture);
            }
        }
        
        public static string DWT0183 {
            get {
                return ResourceManager.GetString("DWT0183", resourceCulture);
            }
        }
        
        public static string DWT0184 {
            get {
                return ResourceManager.GetString("DWT0184", resourceCulture);
            }
        }
        
        public static string DWT0185 {
            get {
                return ResourceManager.GetString("DWT0185", resourceCulture);
            }
        }
        
        public static string DWT0186 {
            get {
                return ResourceManager.GetString("DWT0186", resourceCulture);
            }
        }
        
        public static string DWT0187 {
            get {
                return ResourceManager.GetString("DWT0187", resourceCulture);
            }
        }
        
        public static string DWT0188 {
            get {
                return ResourceManager.GetString("DWT0188", resourceCulture);
            }
        }
        
        public static string DWT0189 {
            get {
                return ResourceManager.GetString("DWT0189", resourceCulture);
            }
        }
        
        public static string DWT0190 {
            get {
                return ResourceManager.GetString("DWT0190", resourceCulture);
            }
        }
        
        public static string DWT0191 {
            get {
                return ResourceManager.GetString("DWT0191", resourceCulture);
            }
        }
        
        public static string DWT0192 {
            get {
                return ResourceManager.GetString("DWT0192", resourceCulture);
            }
        }
        
        public static string DWT0193 {
            get {
                return ResourceManager.GetString("DWT0193", resourceCulture);
            }
        }
        
        public static string DWT0194 {
            get {
                return ResourceManager.GetString("DWT0194", resourceCulture);
            }
        }
        
        public static string DWT0195 {
            get {
                return ResourceManager.GetString("DWT0195", resourceCulture);
            }
        }
        
        public static string DWT0196 {
            get {
                return ResourceManager.GetString("DWT0196", resourceCulture);
            }
        }
        
        public static string DWT0197 {
            get {
                return ResourceManager.GetString("DWT0197", resourceCulture);
            }
        }
        
        public static string DWT0198 {
            get {
                return ResourceManager.GetString("DWT0198", resourceCulture);
            }
        }
        
        public static string DWT0199 {
            get {
                return ResourceManager.GetString("DWT0199", resourceCulture);
            }
        }
        
        public static string DWT0200 {
            get {
                return ResourceManager.GetString("DWT0200", resourceCulture);
            }
        }
        
        public static string DWT0201 {
            get {
                return ResourceManager.GetString("DWT0201", resourceCulture);
            }
        }
        
        public static string DWT0202 {
            get {
                return ResourceManager.GetString("DWT0202", resourceCulture);
            }
        }
        
        public static string DWT0203 {
            get {
                return ResourceManager.GetString("DWT0203", resourceCulture);
            }
        }
        
        public static string DWT0204 {
            get {
                return ResourceManager.GetString("DWT0204", resourceCulture);
            }
        }
        
        public static string DWT0205 {
            get {
                return ResourceManager.GetString("DWT0205", resourceCulture);
            }
        }
        
        public static string DWT0206 {
            get {
                return ResourceManager.GetString("DWT0206", resourceCulture);
            }
        }
        
        public static string DWT0207 {
            get {
                return ResourceManager.GetString("DWT0207", resourceCulture);
            }
        }
        
        public static string DWT0208 {
            get {
                return ResourceManager.GetString("DWT0208", resourceCulture);
            }
        }
        
        public static string DWT0209 {
            get {
                return ResourceManager.GetString("DWT0209", resourceCulture);
            }
        }
        
        public static string DWT0210 {
            get {
                return ResourceManager.GetString("DWT0210", resourceCulture);
            }
        }
        
        public static string DWT0211 {
            get {
                return ResourceManager.GetString("DWT0211", resourceCulture);
            }
        }
        
        public static string DWT0212 {
            get {
                return ResourceManager.GetString("DWT0212", resourceCulture);
            }
        }
        
        public static string DWT0213 {
            get {
                return ResourceManager.GetString("DWT0213", resourceCulture);
            }
        }
        
        public static string DWT0214 {
            get {
                return ResourceManager.GetString("DWT0214", resourceCulture);
            }
        }
        
        public static string DWT0215 {
            get {
                return ResourceManager.GetString("DWT0215", resourceCulture);
            }
        }
        
        public static string DWT0216 {
            get {
                return ResourceManager.GetString("DWT0216", resourceCulture);
            }
        }
        
        public static string DWT0217 {
            get {
                return ResourceManager.GetString("DWT0217", resourceCulture);
            }
        }
        
        public static string DWT0218 {
            get {
                return ResourceManager.GetString("DWT0218", resourceCulture);
            }
        }
        
        public static string DWT0219 {
            get {
                return ResourceManager.GetString("DWT0219", resourceCulture);
            }
        }
        
        public static string DWT0220 {
            get {
                return ResourceManager.GetString("DWT0220", resourceCulture);
            }
        }
        
        public static string DWT0221 {
            get {
                return ResourceManager.GetString("DWT0221", resourceCulture);
            }
        }
        
        public static string DWT0222 {
            get {
                return ResourceManager.GetString("DWT0222", resourceCulture);
            }
        }
        
        public static string DWT0223 {
            get {
                return ResourceManager.GetString("DWT0223", resourceCulture);
            }
        }
        
        public static string DWT0300 {
            get {
                return ResourceManager.GetString("DWT0300", resourceCulture);
            }
        }
        
        public static string DWT0301 {
            get {
                return ResourceManager.GetString("DWT0301", resourceCulture);
            }
        }
        
        public static string DWT0302 {
            get {
                return ResourceManager.GetString("DWT0302", resourceCulture);
            }
        }
        
        public static string DWT0303 {
            get {
                return ResourceManager.GetString("DWT0303", resourceCulture);
            }
        }
        
        public static string DWT0304 {
            get {
                return ResourceManager.GetString("DWT0304", resourceCulture);
            }
        }
        
        public static string DWT0305 {
            get {
                return ResourceManager.GetString("DWT0305", resourceCulture);
            }
        }
        
        public static string DWT0306 {
            get {
                return ResourceManager.GetString("DWT0306", resourceCulture);
            }
        }
        
        public static string DWT0307 {
            get {
                return ResourceManager.GetString("DWT0307", resourceCulture);
            }
        }
        
        public static string DWT0308 {
            get {
                return ResourceManager.GetString("DWT0308", resourceCulture);
            }
        }
        
        public static string DWT0309 {
            get {
                return ResourceManager.GetString("DWT0309", resourceCulture);
            }
        }
        
        public static string DWT0311 {
            get {
                return ResourceManager.GetString("DWT0311", resourceCulture);
            }
        }
        
        public static string DWT0312 {
            get {
                return ResourceManager.GetString("DWT0312", resourceCulture);
            }
        }
        
        public static string DWT0313 {
            get {
                return ResourceManager.GetString("DWT0313", resourceCulture);
            }
        }
        
        public static string DWT0314 {
            get {
                return ResourceManager.GetString("DWT0314", resourceCulture);
            }
        }
        
        public static string DWT0315 {
            get {
                return ResourceManager.GetString("DWT0315", resourceCulture);
            }
        }
        
        public static string DWT0316 {
            get {
                return ResourceManager.GetString("DWT0316", resourceCulture);
            }
        }
        
        public static string ECC {
            get {
                return ResourceManager.GetString("ECC", resourceCulture);
            }
        }
        
        public static string ECM {
            get {
                return ResourceManager.GetString("ECM", resourceCulture);
            }
        }
        
        public static string ECP {
            get {
                return ResourceManager.GetString("ECP", resourceCulture);
            }
        }
        
        public static string Edad {
            get {
                return ResourceManager.GetString("Edad", resourceCulture);
            }
        }
        
        public static string EdadError {
            get {
                return ResourceManager.GetString("EdadError", resourceCulture);
            }
        }
        
        public static string EdicionCentroPrincipal {
            get {
                return ResourceManager.GetString("EdicionCentroPrincipal", resourceCulture);
            }
        }
        
        public static string EdicionIndividualConcepto {
            get {
                return ResourceManager.GetString("EdicionIndividualConcepto", resourceCulture);
            }
        }
        
        public static string EditConceptoSalarial {
            get {
                return ResourceManager.GetString("EditConceptoSalarial", resourceCulture);
            }
        }
        
        public static string EditCurrentUser {
            get {
                return ResourceManager.GetString("EditCurrentUser", resourceCulture);
            }
        }
        
        public static string EditorDeFormato {
            get {
                return ResourceManager.GetString("EditorDeFormato", resourceCulture);
            }
        }
        
        public static string EditorDeFormula {
            get {
                return ResourceManager.GetString("EditorDeFormula", resourceCulture);
            }
        }
        
        public static string EditorFicheros {
            get {
                return ResourceManager.GetString("EditorFicheros", resourceCulture);
            }
        }
        
        public static string EditorFicherosFANAFI {
            get {
                return ResourceManager.GetString("EditorFicherosFANAFI", resourceCulture);
            }
        }
        
        public static string EducacionCentrosAutorizadosCorto {
            get {
                return ResourceManager.GetString("EducacionCentrosAutorizadosCorto", resourceCulture);
            }
        }
        
        public static string Efectivo {
            get {
                return ResourceManager.GetString("Efectivo", resourceCulture);
            }
        }
        
        public static string Ejecutando {
            get {
                return ResourceManager.GetString("Ejecutando", resourceCulture);
            }
        }
        
        public static string Ejecutar {
            get {
                return ResourceManager.GetString("Ejecutar", resourceCulture);
            }
        }
        
        public static string EjemplarInteresado {
            get {
                return ResourceManager.GetString("EjemplarInteresado", resourceCulture);
            }
        }
        
        public static string EjemplarOficinaRecaudadora {
            get {
                return ResourceManager.GetString("EjemplarOficinaRecaudadora", resourceCulture);
            }
        }
        
        public static string EjercDevengo {
            get {
                return ResourceManager.GetString("EjercDevengo", resourceCulture);
            }
        }
        
        public static string Ejercicio {
            get {
                return ResourceManager.GetString("Ejercicio", resourceCulture);
            }
        }
        
        public static string EjercicioDestino {
            get {
                return ResourceManager.GetString("EjercicioDestino", resourceCulture);
            }
        }
        
        public static string EjercicioDevengo {
            get {
                return ResourceManager.GetString("EjercicioDevengo", resourceCulture);
            }
        }
        
        public static string EjercicioNoSeleccionado {
            get {
                return ResourceManager.GetString("EjercicioNoSeleccionado", resourceCulture);
            }
        }
        
        public static string EjercicioObligatorio {
            get {
                return ResourceManager.GetString("EjercicioObligatorio", resourceCulture);
            }
        }
        
        public static string EjercicioOrigen {
            get {
                return ResourceManager.GetString("EjercicioOrigen", resourceCulture);
            }
        }
        
        public static string EjercicioOrigenMenorQueEjercicioDestino {
            get {
                return ResourceManager.GetString("EjercicioOrigenMenorQueEjercicioDestino", resourceCulture);
            }
        }
        
        public static string EjercicioPresupuestario {
            get {
                return ResourceManager.GetString("EjercicioPresupuestario", resourceCulture);
            }
        }
        
        public static string Ejercicios {
            get {
                return ResourceManager.GetString("Ejercicios", resourceCulture);
            }
        }
        
        public static string EjercicioYaExisteEnEmpesa {
            get {
                return ResourceManager.GetString("EjercicioYaExisteEnEmpesa", resourceCulture);
            }
        }
        
        public static string EkonomiaJarduerenEetekinakZenbatespen {
            get {
                return ResourceManager.GetString("EkonomiaJarduerenEetekinakZenbatespen", resourceCulture);
            }
        }
        
        public static string ElijaUnaFicha {
            get {
                return ResourceManager.GetString("ElijaUnaFicha", resourceCulture);
            }
        }
        
        public static string ElijaUnConcepto {
            get {
                return ResourceManager.GetString("ElijaUnConcepto", resourceCulture);
            }
        }
        
        public static string Eliminacion {
            get {
                return ResourceManager.GetString("Eliminacion", resourceCulture);
            }
        }
        
        public static string EliminacionCalculos {
            get {
                return ResourceManager.GetString("EliminacionCalculos", resourceCulture);
            }
        }
        
        public static string EliminacionCuotasEmpresaPPE {
            get {
                return ResourceManager.GetString("EliminacionCuotasEmpresaPPE", resourceCulture);
            }
        }
        
        public static string EliminacionDiasPracticas {
            get {
                return ResourceManager.GetString("EliminacionDiasPracticas", resourceCulture);
            }
        }
        
        public static string EliminacionDiasTrabajados {
            get {
                return ResourceManager.GetString("EliminacionDiasTrabajados", resourceCulture);
            }
        }
        
        public static string EliminacionMovimientoPrevioAlta {
            get {
                return ResourceManager.GetString("EliminacionMovimientoPrevioAlta", resourceCulture);
            }
        }
        
        public static string EliminacionMovimientoPrevioBaja {
            get {
                return ResourceManager.GetString("EliminacionMovimientoPrevioBaja", resourceCulture);
            }
        }
        
        public static string Eliminar {
            get {
                return ResourceManager.GetString("Eliminar", resourceCulture);
            }
        }
        
        public static string EliminarConcepto {
            get {
                return ResourceManager.GetString("EliminarConcepto", resourceCulture);
            }
        }
        
        public static string EliminarNominas {
            get {
                return ResourceManager.GetString("EliminarNominas", resourceCulture);
            }
        }
        
        public static string EliminarParaNuevasCondicionesCalculo {
            get {
                return ResourceManager.GetString("EliminarParaNuevasCondicionesCalculo", resourceCulture);
            }
        }
        
        public static string ElTrabajador {
            get {
                return ResourceManager.GetString("ElTrabajador", resourceCulture);
            }
        }
        
        public static string ElTrabajadorNoTieneCCCdeCentroActiva {
            get {
                return ResourceManager.GetString("ElTrabajadorNoTieneCCCdeCentroActiva", resourceCulture);
            }
        }
        
        public static string ElTrabajadorNoTieneFichaActiva {
            get {
                return ResourceManager.GetString("ElTrabajadorNoTieneFichaActiva", resourceCulture);
            }
        }
        
        public static string Email {
            get {
                return ResourceManager.GetString("Email", resourceCulture);
            }
        }
        
        public static string EmailBodyListadoCuadroConceptoSalarial {
            get {
                return ResourceManager.GetString("EmailBodyListadoCuadroConceptoSalarial", resourceCulture);
            }
        }
        
        public static string EmailBodyListadoResumenNomina {
            get {
                return ResourceManager.GetString("EmailBodyListadoResumenNomina", resourceCulture);
            }
        }
        
        public static string EmailNoConfigurado {
            get {
                return ResourceManager.GetString("EmailNoConfigurado", resourceCulture);
            }
        }
        
        public static string EmailSubjectListadoCuadroConceptoSalarial {
            get {
                return ResourceManager.GetString("EmailSubjectListadoCuadroConceptoSalarial", resourceCulture);
            }
        }
        
        public static string EmailSubjectListadoResumenNomina {
            get {
                return ResourceManager.GetString("EmailSubjectListadoResumenNomina", resourceCulture);
            }
        }
        
        public static string Emancipado {
            get {
                return ResourceManager.GetString("Emancipado", resourceCulture);
            }
        }
        
        public static string Embargos {
            get {
                return ResourceManager.GetString("Embargos", resourceCulture);
            }
        }
        
        public static string EmbargosJudiciales {
            get {
                return ResourceManager.GetString("EmbargosJudiciales", resourceCulture);
            }
        }
        
        public static string EmbargoViviendaHabitual {
            get {
                return ResourceManager.GetString("EmbargoViviendaHabitual", resourceCulture);
            }
        }
        
        public static string Emision {
            get {
                return ResourceManager.GetString("Emision", resourceCulture);
            }
        }
        
        public static string Emisora {
            get {
                return ResourceManager.GetString("Emisora", resourceCulture);
            }
        }
        
        public static string EmpHogar {
            get {
                return ResourceManager.GetString("EmpHogar", resourceCulture);
            }
        }
        
        public static string EmpleadorContratoInvestigacion {
            get {
                return ResourceManager.GetString("EmpleadorContratoInvestigacion", resourceCulture);
            }
        }
        
        public static string Empleados {
            get {
                return ResourceManager.GetString("Empleados", resourceCulture);
            }
        }
        
        public static string EmpleadosHogar {
            get {
                return ResourceManager.GetString("EmpleadosHogar", resourceCulture);
            }
        }
        
        public static string EmpleadosNuevosCentros {
            get {
                return ResourceManager.GetString("EmpleadosNuevosCentros", resourceCulture);
            }
        }
    }
}
