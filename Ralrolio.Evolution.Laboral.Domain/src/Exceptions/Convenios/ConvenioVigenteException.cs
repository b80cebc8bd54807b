/*
 * Signals that a convenio is already the convenio vigente for the assigned convenios, carrying its
 * name in Convenio. A matching serialization constructor and GetObjectData keep that name when the
 * exception is serialized.
 */
namespace Ralrolio.Evolution.Laboral.Domain.Exceptions.Convenios
{
  using System;
  using System.Globalization;
  using System.Runtime.Serialization;

  using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;

  [Serializable]
  public class ConvenioVigenteException : InvalidOperationException
  {
    public string Convenio { get; set; }

    public ConvenioVigenteException(string message, string convenio)
      : base(message)
    {
      this.Convenio = convenio;
    }

    /// <summary>
    /// Builds the text to pass as the message argument. The constructor does not call it, so
    /// callers must do so themselves. The Convenio is formatted through its ToString under the
    /// current culture.
    /// </summary>
    public static string GetConvenioVigenteMessage(Convenio convenio)
    {
      return string.Format(CultureInfo.CurrentCulture, "Convenio {0} is already the convenio vigente for the assigned convenios", convenio);
    }

    protected ConvenioVigenteException(SerializationInfo info, StreamingContext context)
      : base(info, context)
    {
      this.Convenio = info.GetString("Convenio");
    }

    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
      base.GetObjectData(info, context);
      // This key must match the one read in the serialization constructor, or GetString there
      // cannot find the value.
      info.AddValue("Convenio", this.Convenio);
    }
  }
}
