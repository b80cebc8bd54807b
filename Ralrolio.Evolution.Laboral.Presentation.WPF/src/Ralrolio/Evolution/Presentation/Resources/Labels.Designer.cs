namespace Ralrolio.Evolution.Presentation.Resources {
    /// <summary>
    /// The suite's labels that the labour screens read (values in Labels.resx).
    /// </summary>
    public partial class Labels {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Labels() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Ralrolio.Evolution.Presentation.Resources.Labels", typeof(Labels).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string AltaUsuariosSecundarios {
            get {
                return ResourceManager.GetString("AltaUsuariosSecundarios", resourceCulture);
            }
        }
        
        public static string Aviso {
            get {
                return ResourceManager.GetString("Aviso", resourceCulture);
            }
        }
        
        public static string BajaUsuariosSecundarios {
            get {
                return ResourceManager.GetString("BajaUsuariosSecundarios", resourceCulture);
            }
        }
        
        public static string Cargando {
            get {
                return ResourceManager.GetString("Cargando", resourceCulture);
            }
        }
        
        public static string ConfrmacionEnvioEmail {
            get {
                return ResourceManager.GetString("ConfrmacionEnvioEmail", resourceCulture);
            }
        }
        
        public static string ConsultaCCCAsignadosAutorizacion {
            get {
                return ResourceManager.GetString("ConsultaCCCAsignadosAutorizacion", resourceCulture);
            }
        }
        
        public static string ConsultaCCCNAFreceptorNotificacionesElectronicas {
            get {
                return ResourceManager.GetString("ConsultaCCCNAFreceptorNotificacionesElectronicas", resourceCulture);
            }
        }
        
        public static string ConsultaNAFAsignadosAutorizado {
            get {
                return ResourceManager.GetString("ConsultaNAFAsignadosAutorizado", resourceCulture);
            }
        }
        
        public static string ConsultaUsuariosSecundarios {
            get {
                return ResourceManager.GetString("ConsultaUsuariosSecundarios", resourceCulture);
            }
        }
        
        public static string DeseaBorrarRegistro {
            get {
                return ResourceManager.GetString("DeseaBorrarRegistro", resourceCulture);
            }
        }
        
        public static string Error {
            get {
                return ResourceManager.GetString("Error", resourceCulture);
            }
        }
        
        public static string Informes {
            get {
                return ResourceManager.GetString("Informes", resourceCulture);
            }
        }
        
        public static string ModificacionUsuariosSecundarios {
            get {
                return ResourceManager.GetString("ModificacionUsuariosSecundarios", resourceCulture);
            }
        }
        
        public static string NoHayEmpresaSeleccionada {
            get {
                return ResourceManager.GetString("NoHayEmpresaSeleccionada", resourceCulture);
            }
        }
        
        public static string Operaciones {
            get {
                return ResourceManager.GetString("Operaciones", resourceCulture);
            }
        }
        
        public static string Resultado {
            get {
                return ResourceManager.GetString("Resultado", resourceCulture);
            }
        }
    }
}
