namespace Ralrolio.Evolution.Application.WSModulos {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    public delegate void ModuloActivoCompletedEventHandler(object sender, ModuloActivoCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    public delegate void ModuloUnidadesCompletedEventHandler(object sender, ModuloUnidadesCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    public delegate void ObtenerProductoCompletedEventHandler(object sender, ObtenerProductoCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    public delegate void URLIberleyCompletedEventHandler(object sender, URLIberleyCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    public delegate void ConvenioEstadoCompletedEventHandler(object sender, ConvenioEstadoCompletedEventArgs e);
}
