/*
 * Holds one year's IRPF figures for a file: the year, a set of head counts by kind of payment, a
 * collection of AcumuladoIRPFDto entries, and a typed Original reference. The counts are stored as
 * given, and nothing here computes them. AggregatesHasChanges extends the base check so that a
 * change in any child entry marks the whole object as changed. The constructor wires the initial
 * collection's CollectionChanged to NotifyCollectionChanged, which links edits to the collection
 * into BaseDto's handling.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores
{
    /// <summary>
    /// Setters here store values without raising property-change notifications.
    /// </summary>
    public class DatosAcumuladoIRPFDto : BaseDto
    {

        #region Properties

        private FichaDto ficha;
        public FichaDto Ficha
        {
            get { return ficha; }
            set { ficha = value; }
        }

        private int anyo;
        public int Anyo
        {
            get { return anyo; }
            set { anyo = value; }
        }

        private int numPersonasConRetribucionesOrdinarias;
        public int NumPersonasConRetribucionesOrdinarias
        {
            get { return numPersonasConRetribucionesOrdinarias; }
            set { numPersonasConRetribucionesOrdinarias = value; }
        }

        private int numPersonasConPagasExtra;
        public int NumPersonasConPagasExtra
        {
            get { return numPersonasConPagasExtra; }
            set { numPersonasConPagasExtra = value; }
        }

        private int numPersonasConOtrasRetribuciones;
        public int NumPersonasConOtrasRetribuciones
        {
            get { return numPersonasConOtrasRetribuciones; }
            set { numPersonasConOtrasRetribuciones = value; }
        }

        private int numPersonasConILT;
        public int NumPersonasConILT
        {
            get { return numPersonasConILT; }
            set { numPersonasConILT = value; }
        }

        private int numPersonasConIndemnizacion;
        public int NumPersonasConIndemnizacion
        {
            get { return numPersonasConIndemnizacion; }
            set { numPersonasConIndemnizacion = value; }
        }

        /// <summary>
        /// Counts for arrears are kept for the current period and, in separate fields with suffixes
        /// _1 to _4, for up to four earlier ones. Nothing here relates them to each other.
        /// </summary>
        private int numPersonasConAtrasosActual;
        public int NumPersonasConAtrasosActual
        {
            get { return numPersonasConAtrasosActual; }
            set { numPersonasConAtrasosActual = value; }
        }

        private int numPersonasConAtrasosAnterior_1;
        public int NumPersonasConAtrasosAnterior_1
        {
            get { return numPersonasConAtrasosAnterior_1; }
            set { numPersonasConAtrasosAnterior_1 = value; }
        }

        private int numPersonasConAtrasosAnterior_2;
        public int NumPersonasConAtrasosAnterior_2
        {
            get { return numPersonasConAtrasosAnterior_2; }
            set { numPersonasConAtrasosAnterior_2 = value; }
        }

        private int numPersonasConAtrasosAnterior_3;
        public int NumPersonasConAtrasosAnterior_3
        {
            get { return numPersonasConAtrasosAnterior_3; }
            set { numPersonasConAtrasosAnterior_3 = value; }
        }

        private int numPersonasConAtrasosAnterior_4;
        public int NumPersonasConAtrasosAnterior_4
        {
            get { return numPersonasConAtrasosAnterior_4; }
            set { numPersonasConAtrasosAnterior_4 = value; }
        }

        /// <summary>
        /// The new modifier hides the Original member inherited from the base class. Code holding
        /// this object through a BaseDto reference reaches the base member, not this field.
        /// </summary>
        private DatosAcumuladoIRPFDto original;
        public new DatosAcumuladoIRPFDto Original
        {
            get { return original; }
            set { original = value; }
        }

        /// <summary>
        /// The setter accepts null or a new collection without wiring CollectionChanged. Only the
        /// collection made in the constructor is subscribed.
        /// </summary>
        private ObservableCollection<AcumuladoIRPFDto> acumulados;
        public ObservableCollection<AcumuladoIRPFDto> Acumulados
        {
            get { return acumulados; }
            set { acumulados = value; }
        }

        /// <summary>
        /// Reports true if the base check does, or if any entry reports HasChangesWithAggregates. A
        /// null collection is skipped, and an empty one adds false, so with no entries the result
        /// equals the base value.
        /// </summary>
        public override bool AggregatesHasChanges
        {
            get
            {
                return base.AggregatesHasChanges ||
                   (this.Acumulados != null && this.Acumulados.Any(x => x.HasChangesWithAggregates));
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Gives Acumulados an empty collection so the AggregatesHasChanges check and callers can
        /// add entries right away.
        /// </summary>
        public DatosAcumuladoIRPFDto()
        {
            Acumulados = new ObservableCollection<AcumuladoIRPFDto>();
            Acumulados.CollectionChanged += NotifyCollectionChanged;
        }
        #endregion
    }
}
