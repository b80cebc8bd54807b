/*
 * Holds one AsientoContable for binding. NumeroAsiento, FechaGrabacion and Usuario raise
 * property-change notifications through BaseDto's NotifyOfPropertyChange. EjercicioFiscal,
 * Empresa, TipoDiario, Fecha and Apuntes are plain auto-properties. ToString gives a short label.
 * Equals compares two entries by content rather than by reference: related objects are matched by
 * Id and Apuntes line by line.
 */
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Application.Dto.Clientes;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Application.Dto.Empresas.EjerciciosFiscales;
using Ralrolio.Evolution.Domain.Entities.Asientos;
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;


namespace Ralrolio.Evolution.Application.Dto.Asientos
{
    [MapFrom(typeof(AsientoContable))]
    public class AsientoContableDto : BaseDto
    {
	    private int numeroAsiento;
	    private DateTime? fechaGrabacion;
	    private string usuario;
        private int numeroTrabajadoresPorAsiento;

        public AsientoContableDto()
        {
        }

        public int NumeroAsiento
	    {
		    get { return numeroAsiento; }
		    set
		    {
			    numeroAsiento = value;
			    NotifyOfPropertyChange(() => NumeroAsiento);
		    }
	    }
        /// <summary>
        /// FechaGrabacionString is computed from this field, so the setter also raises its
        /// notification and listeners of the formatted text are told as well.
        /// </summary>
        public DateTime? FechaGrabacion
	    {
		    get { return fechaGrabacion; }
		    set
		    {
			    fechaGrabacion = value;
			    NotifyOfPropertyChange(() => FechaGrabacion);
			    NotifyOfPropertyChange(() => FechaGrabacionString);
		    }
	    }
        /// <summary>
        /// Uses a fixed dd/MM/yyyy pattern; a null FechaGrabacion yields an empty string rather
        /// than null.
        /// </summary>
        public string FechaGrabacionString
	    {
		    get
		    {
				return fechaGrabacion.HasValue ? fechaGrabacion.Value.ToString("dd/MM/yyyy") : string.Empty;
		    }
	    }

	    public string Usuario
	    {
		    get { return usuario; }
		    set
		    {
			    usuario = value;
			    NotifyOfPropertyChange(() => Usuario);
		    }
	    }

		[ExplicitExpansion]
	    public ObservableCollection<ApunteContableDto> Apuntes { get; set; }

        public EjercicioFiscalDto EjercicioFiscal { get; set; }

        public EmpresaDto Empresa { get; set; }

        public TipoDiarioDto TipoDiario { get; set; }

        public DateTime? Fecha { get; set; }

        /// <summary>
        /// Unlike the other field-backed properties here, setting this raises no change
        /// notification.
        /// </summary>
        public int NumeroTrabajadoresPorAsiento { get => numeroTrabajadoresPorAsiento; set => numeroTrabajadoresPorAsiento = value; }

        /// <summary>
        /// IsNew comes from BaseDto; otherwise the label is the date then the number, e.g.
        /// NumeroAsiento 15 with no Fecha gives " - 15".
        /// </summary>
        public override string ToString()
        {
            return IsNew ? "Nuevo Asiento" : string.Format(CultureInfo.CurrentCulture, "{0} - {1}", Fecha.HasValue ? Fecha.Value.ToString("dd/MM/yyyy") : string.Empty, NumeroAsiento);
        }

        /// <summary>
        /// Two entries are equal when EjercicioFiscal, Empresa and TipoDiario match by Id (both
        /// null also counts as a match), Fecha and NumeroAsiento are the same, and Apuntes agree.
        /// Usuario, FechaGrabacion and NumeroTrabajadoresPorAsiento are not compared. Any object
        /// that is not an AsientoContableDto is handed to base.Equals.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!(obj is AsientoContableDto))
                return base.Equals(obj);
            AsientoContableDto a = (AsientoContableDto)obj;
            if (!((a.EjercicioFiscal == null && EjercicioFiscal == null) || (a.EjercicioFiscal != null && EjercicioFiscal != null && a.EjercicioFiscal.Id == EjercicioFiscal.Id)))
                return false;
            if (!((a.Empresa == null && Empresa == null) || (a.Empresa != null && Empresa != null && a.Empresa.Id == Empresa.Id)))
                return false;
            if (!((!a.Fecha.HasValue && !Fecha.HasValue) || (a.Fecha.HasValue && Fecha.HasValue && a.Fecha.Value == Fecha.Value)))
                return false;
            if (a.NumeroAsiento != NumeroAsiento)
                return false;
            if (!((a.TipoDiario == null && TipoDiario == null) || (a.TipoDiario != null && TipoDiario != null && a.TipoDiario.Id == TipoDiario.Id)))
                return false;
            // Rejects when only one side has an Apuntes collection, or when both have one but
            // their counts differ; after this check both are null or both have the same size.
            if ((a.Apuntes == null && Apuntes != null) || (a.Apuntes != null && Apuntes == null) || (a.Apuntes != null && a.Apuntes.Count != Apuntes.Count))
                return false;
            // Reaching here with a null Apuntes means the other side is null too, since the
            // previous check ruled out only one being null.
            if (Apuntes == null)
                return true;
            // Order is ignored: each line of this entry must have some line in the other with the
            // same twelve fields, compared with ==. The same line in the other collection may
            // satisfy several lines here, so the result rests on equal counts plus this one-way
            // search.
            foreach (ApunteContableDto apunte in Apuntes)
            {
                ApunteContableDto encontrado = a.Apuntes.Where(c => c.NumeroApunte == apunte.NumeroApunte &&
                                                                     c.Auxiliar1 == apunte.Auxiliar1 &&
                                                                     c.Auxiliar2 == apunte.Auxiliar2 &&
                                                                     c.CentroDeCoste == apunte.CentroDeCoste &&
                                                                     c.Concepto == apunte.Concepto &&
                                                                     c.Contrapartida == apunte.Contrapartida &&
                                                                     c.Debe == apunte.Debe &&
                                                                     c.Documento == apunte.Documento &&
                                                                     c.Factura == apunte.Factura &&
                                                                     c.Haber == apunte.Haber &&
                                                                     c.Referencia == apunte.Referencia &&
                                                                     c.SubcuentaString == apunte.SubcuentaString).FirstOrDefault();
                if (encontrado == null)
                    return false;
            }
            return true;
        }
    }
}
