namespace Ralrolio.Evolution.Laboral.Domain.XML.NetContrata {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Runtime.Serialization.DataContractAttribute()]
    public enum DATOSOPERACIONRECAIDA {
        
        [System.Xml.Serialization.XmlEnumAttribute("")]
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Item=2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        S=0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        N=1,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Runtime.Serialization.DataContractAttribute()]
    public enum DATOSOPERACIONGRUPOS_TIPO_SOCIEDADESCOLEGIO_COMUNIDAD_OTROS {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CC=0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CB=1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CP=2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SC=3,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Runtime.Serialization.DataContractAttribute()]
    public enum DATOSOPERACIONGRUPOS_TIPO_SOCIEDADESOTROS {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CE=0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CR=1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EI=2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ET=3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SA=4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OO=5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UT=6,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Runtime.Serialization.DataContractAttribute()]
    public enum DATOSOPERACIONGRUPOS_TIPO_SOCIEDADESSOCIEDADES_VARIAS {
        
        [System.Xml.Serialization.XmlEnumAttribute("01")]
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Item01,
        
        [System.Xml.Serialization.XmlEnumAttribute("02")]
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Item02,
        
        [System.Xml.Serialization.XmlEnumAttribute("03")]
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Item03,
        
        [System.Xml.Serialization.XmlEnumAttribute("04")]
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Item04,
        
        [System.Xml.Serialization.XmlEnumAttribute("05")]
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Item05,
        
        [System.Xml.Serialization.XmlEnumAttribute("06")]
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Item06,
        
        [System.Xml.Serialization.XmlEnumAttribute("07")]
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Item07,
        
        [System.Xml.Serialization.XmlEnumAttribute("08")]
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Item08,
        
        [System.Xml.Serialization.XmlEnumAttribute("09")]
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Item09,
        
        [System.Xml.Serialization.XmlEnumAttribute("10")]
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Item10,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Runtime.Serialization.DataContractAttribute()]
    public enum DATOSOPERACIONGRUPOS_TIPO_SOCIEDADESSOCIEDAD_COOPERATIVA {
        
        [System.Xml.Serialization.XmlEnumAttribute("01")]
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Item01,
        
        [System.Xml.Serialization.XmlEnumAttribute("02")]
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Item02,
        
        [System.Xml.Serialization.XmlEnumAttribute("03")]
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Item03,
        
        [System.Xml.Serialization.XmlEnumAttribute("04")]
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Item04,
        
        [System.Xml.Serialization.XmlEnumAttribute("05")]
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Item05,
        
        [System.Xml.Serialization.XmlEnumAttribute("06")]
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Item06,
        
        [System.Xml.Serialization.XmlEnumAttribute("07")]
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Item07,
        
        [System.Xml.Serialization.XmlEnumAttribute("08")]
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Item08,
        
        [System.Xml.Serialization.XmlEnumAttribute("09")]
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Item09,
        
        [System.Xml.Serialization.XmlEnumAttribute("10")]
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Item10,
        
        [System.Xml.Serialization.XmlEnumAttribute("11")]
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Item11,
        
        [System.Xml.Serialization.XmlEnumAttribute("12")]
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Item12,
        
        [System.Xml.Serialization.XmlEnumAttribute("13")]
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Item13,
        
        [System.Xml.Serialization.XmlEnumAttribute("14")]
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Item14,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Runtime.Serialization.DataContractAttribute()]
    public enum DATOSOPERACIONGRUPOS_TIPO_SOCIEDADESSUCURSAL_EMPRESA_EXTRANJERA {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SE=0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EE=1,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Runtime.Serialization.DataContractAttribute()]
    public enum DATOSOPERACIONPARTE {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PB=0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PC=1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PA=2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DE=3,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Runtime.Serialization.DataContractAttribute()]
    public enum DATOSOPERACIONREGIMEN {
        
        [System.Xml.Serialization.XmlEnumAttribute("0111")]
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Item0111,
        
        [System.Xml.Serialization.XmlEnumAttribute("0112")]
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Item0112,
        
        [System.Xml.Serialization.XmlEnumAttribute("0138")]
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Item0138,
        
        [System.Xml.Serialization.XmlEnumAttribute("0163")]
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Item0163,
        
        [System.Xml.Serialization.XmlEnumAttribute("0911")]
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Item0911,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Runtime.Serialization.DataContractAttribute()]
    public enum DATOSOPERACIONSITUACION {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Todas=0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Altas=1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Bajas=2,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Runtime.Serialization.DataContractAttribute()]
    public enum DATOSOPERACIONSITUACION_2 {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        T=0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        A=1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        B=2,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Runtime.Serialization.DataContractAttribute()]
    public enum DATOSOPERACIONSITUACION_ACTIVO {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Todas=0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Real=1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Consulta=2,
        
        [System.Xml.Serialization.XmlEnumAttribute("Prï¿½cticas")]
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Prïcticas=3,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Runtime.Serialization.DataContractAttribute()]
    public enum DATOSOPERACIONSITUA_TRABAJADOR {
        
        [System.Xml.Serialization.XmlEnumAttribute("01")]
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Item01,
        
        [System.Xml.Serialization.XmlEnumAttribute("02")]
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Item02,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Runtime.Serialization.DataContractAttribute()]
    public enum DATOSOPERACIONTIPO_ACCID {
        
        [System.Xml.Serialization.XmlEnumAttribute("1")]
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Item1,
        
        [System.Xml.Serialization.XmlEnumAttribute("2")]
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Item2,
        
        [System.Xml.Serialization.XmlEnumAttribute("3")]
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Item3,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Runtime.Serialization.DataContractAttribute()]
    public enum DATOSOPERACIONTIPO_ACCIONALTASITUACION {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        R=0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        P=1,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Runtime.Serialization.DataContractAttribute()]
    public enum DATOSOPERACIONTIPO_ACCIONMODIFICACIONSITUACION {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        R=0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        P=1,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Runtime.Serialization.DataContractAttribute()]
    public enum DATOSOPERACIONTIPO_ASIST {
        
        [System.Xml.Serialization.XmlEnumAttribute("1")]
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Item1,
        
        [System.Xml.Serialization.XmlEnumAttribute("2")]
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Item2,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Runtime.Serialization.DataContractAttribute()]
    public enum DATOSOPERACIONTIPO_CONSULTA {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        S=0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        I=1,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Runtime.Serialization.DataContractAttribute()]
    public enum DATOSOPERACIONTIPO_CTTO {
        
        [System.Xml.Serialization.XmlEnumAttribute("1")]
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Item1,
        
        [System.Xml.Serialization.XmlEnumAttribute("2")]
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Item2,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Runtime.Serialization.DataContractAttribute()]
    public enum DATOSOPERACIONTIPO_PROCESO {
        
        [System.Xml.Serialization.XmlEnumAttribute("1")]
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Item1,
        
        [System.Xml.Serialization.XmlEnumAttribute("2")]
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Item2,
        
        [System.Xml.Serialization.XmlEnumAttribute("3")]
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Item3,
        
        [System.Xml.Serialization.XmlEnumAttribute("4")]
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Item4,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Runtime.Serialization.DataContractAttribute()]
    public enum DATOSOPERACIONTIPO_REGISTRO {
        
        [System.Xml.Serialization.XmlEnumAttribute("01")]
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Item01,
        
        [System.Xml.Serialization.XmlEnumAttribute("02")]
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Item02,
        
        [System.Xml.Serialization.XmlEnumAttribute("03")]
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Item03,
        
        [System.Xml.Serialization.XmlEnumAttribute("04")]
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Item04,
        
        [System.Xml.Serialization.XmlEnumAttribute("05")]
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Item05,
        
        [System.Xml.Serialization.XmlEnumAttribute("06")]
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Item06,
        
        [System.Xml.Serialization.XmlEnumAttribute("07")]
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Item07,
        
        [System.Xml.Serialization.XmlEnumAttribute("08")]
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Item08,
        
        [System.Xml.Serialization.XmlEnumAttribute("09")]
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Item09,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Runtime.Serialization.DataContractAttribute()]
    public enum DATOSOPERACIONTRABAJADORES_CEDIDOS {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        S=0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        N=1,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Runtime.Serialization.DataContractAttribute()]
    public enum DATOSOPERACIONTRABAJADORES_ESTRUCTURA {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        S=0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        N=1,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Runtime.Serialization.DataContractAttribute()]
    public enum DATOSOPERACIONULT_PARTE_CONF_X_TRASL {
        
        [System.Xml.Serialization.XmlEnumAttribute("")]
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Item=1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        S=0,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Runtime.Serialization.DataContractAttribute()]
    public enum DATOS_ALTA_TYPEICOTIZMENSUAL {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        S=0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        N=1,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute()]
    public enum DOC_TYPE {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        D=0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        E=1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        N=2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        U=3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        W=4,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute()]
    public enum DOMICILIO_NOTIFICACION_TYPE {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        E=0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        A=1,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute()]
    public enum MODIFICACION_ELIMINACION_TYPE {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Eliminación=1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Modificación=0,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute()]
    public enum MUTUA_IT_TYPE {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        S=0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        N=1,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute()]
    public enum NIF_NIE_SELECT_TYPE {
        
        [System.Xml.Serialization.XmlEnumAttribute("1")]
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Item1,
        
        [System.Xml.Serialization.XmlEnumAttribute("6")]
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Item6,
    }
    
    [System.Runtime.Serialization.DataContractAttribute()]
    public enum OpcionesNetContrataEnum {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AltaTrabajador=1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BajaTrabajador=2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        VariacionGrupoCotizacion=3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        VariacionDatosContrato=4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ConsultaSituacionAfiliadoEmpresa=5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ConsultaSituacionEmpresa=6,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ConsultaNAFIPF=7,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DuplicadoTA2=8,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CertificadoSituacionCotizacionEmpresa=9,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AnotacionConvenioColectivoEmpresa=10,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InformeAfiliadosAltaCCC=11,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InformeDatosCotizacionIDC=12,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ConsultaTrabajadoresEmpresa=13,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InformeDatosCotizacionPeriodoLiquidacionCCC=14,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ConsultaDatosAlta=17,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ConsultaCCCsAsignadosAutorizacion=24,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DuplicadoRLC_AntiguoTC1=25,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CambioOcupacionAT=28,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AnotacionConvenioColectivoTrabajador=29,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InformeDatosCotizacionRelacionLaboral=32,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MecanizacionJornadasReales=35,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EliminacionMovimientosPrevios=37,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ConsultaUsuariosSecundarios=40,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AltaBajaModificacionUsuariosSecundarios=41,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SolicitudAsignacionCCCEmpresarioIndividual=47,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SolicitudAsignacionCCCEmpresarioColectivo=48,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ModificacionDomicilioCuentasCotizacion=49,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ReinicioCuentasCotizacion=50,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ConsultasNAFAsignadosAutorizado=52,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ConsultaCCCNAFReceptorNotificacionesElectronicas=53,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CertificadoEjerciciosEconomicos=60,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DuplicadosDocumentosEmpresarios=61,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NumeromedioTrabajadoresAlta=62,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InformeSituacionCCC=63,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RemisionCertificadoMaternidadPaternidad=70,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ConsultaCertificadosMaternidadPaternidad=71,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ModificacionAnulacionCertificadosMaternidadPaternidad=72,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        IncapacidadTemporalGrabacionDatosEconomicos=75,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        IncapacidadTemporalConsultas=76,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AnulacioPartesIT=77,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AutorizacionCertificadoART42EstTrab=78,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        IncapacidadTemporalEmisionInformes=79,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        VidaLaboralCCC=81,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InformeVidaLaboralAfiliados=82,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InformeMovPreviosAfiliados=83,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InformeTrabMovPreviosCCC=84,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AsignacionCNOTrabajador=85,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RegistrarContrato=101,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RegistrarProrroga=102,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RegistrarTransformacion=103,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RegistrarLlamamiento=104,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RegistrarHorasComplementaria=105,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ConsultaIDContrato=110,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PedirHuella=111,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Anulacion=112,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EnviarCertificadoCese=201,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ConsultaCertificadoCese=202,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DescargaCertificadoCese=203,
        
        
        
        AltaAutorizado = 204,
        
        ConsultaCCCEmpresaReceptoraNotificacionesElectronicas = 205,
        
        ConsultaNAFAsignadosAutorizado = 206,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute()]
    public enum PECULIARIDADES_TYPE {
        
        [System.Xml.Serialization.XmlEnumAttribute("017")]
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Item017=18,
        
        [System.Xml.Serialization.XmlEnumAttribute("055")]
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Item055=15,
        
        [System.Xml.Serialization.XmlEnumAttribute("058")]
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Item058=1,
        
        [System.Xml.Serialization.XmlEnumAttribute("059")]
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Item059=0,
        
        [System.Xml.Serialization.XmlEnumAttribute("060")]
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Item060=16,
        
        [System.Xml.Serialization.XmlEnumAttribute("061")]
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Item061=8,
        
        [System.Xml.Serialization.XmlEnumAttribute("062")]
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Item062=10,
        
        [System.Xml.Serialization.XmlEnumAttribute("063")]
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Item063=17,
        
        [System.Xml.Serialization.XmlEnumAttribute("067")]
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Item067=11,
        
        [System.Xml.Serialization.XmlEnumAttribute("068")]
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Item068=13,
        
        [System.Xml.Serialization.XmlEnumAttribute("069")]
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Item069=2,
        
        [System.Xml.Serialization.XmlEnumAttribute("070")]
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Item070=9,
        
        [System.Xml.Serialization.XmlEnumAttribute("071")]
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Item071=7,
        
        [System.Xml.Serialization.XmlEnumAttribute("072")]
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Item072=3,
        
        [System.Xml.Serialization.XmlEnumAttribute("073")]
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Item073=5,
        
        [System.Xml.Serialization.XmlEnumAttribute("074")]
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Item074=12,
        
        [System.Xml.Serialization.XmlEnumAttribute("075")]
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Item075=14,
        
        [System.Xml.Serialization.XmlEnumAttribute("076")]
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Item076=6,
        
        [System.Xml.Serialization.XmlEnumAttribute("077")]
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Item077=4,
    }
    
    [System.Runtime.Serialization.DataContractAttribute()]
    public enum RespuestaNetContrataEnum {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Certifica=2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Contrata=0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SistemaRed=1,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute()]
    public enum SELECT_TIPO_SOLICITANTE {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        M1=0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        M3=1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        M6=2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        M2=3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        M7=4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        P1=5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        P2=6,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        A4=7,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        B4=8,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute()]
    public enum SITUACION_ALTA_BAJA_TYPE {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Alta,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Baja,
    }
    
    [System.Runtime.Serialization.DataContractAttribute()]
    public enum TIPO_HUELLA {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ACUERDO=5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CONTRATO=0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        COPIA_BASICA=1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LLAMAMIENTO=4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PRORROGA=2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TRANSFORMACION=3,
    }
}
