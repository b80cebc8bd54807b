using System.Xml.Serialization;

/// <summary>
/// The agreement catalogue of the agreement web server: a root element holding one row element per
/// agreement (the row type of SchemaEmisiones).
/// </summary>
[XmlRoot("root", Namespace = "", IsNullable = false)]
public class root
{
    [XmlElement("row")]
    public row[] row { get; set; }
}
