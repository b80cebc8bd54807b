/*
 * Reports that a trabajador has no active ficha. Its Message is built from translated resources
 * each time it is read, and the worker name survives serialization.
 */
namespace Ralrolio.Evolution.Laboral.Domain.Exceptions.Trabajadores
{
  using System;
  using System.Runtime.Serialization;

  using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;

  [Serializable]
  public class TrabajadorNoTieneFichaActivaException : Exception
  {
    public string NombreTrabajador { get; set; }

    public TrabajadorNoTieneFichaActivaException(string nombreTrabajador)
    {
      this.NombreTrabajador = nombreTrabajador;
    }

    protected TrabajadorNoTieneFichaActivaException(SerializationInfo info, StreamingContext context)
      : base(info, context)
    {
      // The key must match the one written in GetObjectData.
      this.NombreTrabajador = info.GetString("NombreTrabajador");
    }

    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
      base.GetObjectData(info, context);
      info.AddValue("NombreTrabajador", this.NombreTrabajador);
    }

    /// <summary>
    /// Computed on every read instead of stored, so the text follows the current resource provider.
    /// </summary>
    public override string Message
    {
      get
      {
        // With a name, the dialog label is used as a format string with the name as {0}. With a
        // null or empty name, the plain label is returned, so nothing is formatted with a missing
        // value.
        if (!string.IsNullOrEmpty(this.NombreTrabajador))
        {
          return string.Format(ResourceProviderFactory.TranslateDialogLabel("ElTrabajadorNoTieneFichaActiva", null), this.NombreTrabajador);
        }
        else
        {
          return ResourceProviderFactory.TranslateLabel("ElTrabajadorNoTieneFichaActiva");
        }
      }
    }
  }
}
