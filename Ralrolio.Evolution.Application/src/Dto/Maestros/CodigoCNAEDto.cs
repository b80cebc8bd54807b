/*
 * Holds an Anyo/Mes pair, a Nombre and a collection of LineaCodigoCNAEDto lines, mapped from
 * CodigoCNAE. Every setter stores the value and notifies with no equality check, so reassigning
 * the same value still raises a change. The lines take part in validation and change tracking:
 * ToValidate appends each line to the base list, and AggregatesHasChanges looks into each line.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Application.Dto.Maestros;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Core.Infraestructure.Validation.DataAnnotations;
using System.ComponentModel.DataAnnotations;

namespace Ralrolio.Evolution.Application.Dto.Maestros
{
    [MapFrom(typeof(CodigoCNAE))]
    public class CodigoCNAEDto : BaseDto
    {
        #region Fields

        private int anyo;
        private int mes;
        private string nombre;
        private ObservableCollection<LineaCodigoCNAEDto> lineasCodigoCnae;

        #endregion

        #region Properties

        /// <summary>
        /// A new instance holds the int default 0, which lies outside Range(1, 9999), so Anyo fails
        /// validation until it is set.
        /// </summary>
        [Range(1, 9999)]
        [IsRequired]
        public int Anyo
        {
            get { return anyo; }
            set
            {
                anyo = value;
                NotifyOfPropertyChange("Anyo");
            }
        }

        /// <summary>
        /// The month must be 1 to 12. Like Anyo, it starts at 0 and so fails Range until it is
        /// assigned.
        /// </summary>
        [IsRequired]
        [Range(1, 12)]
        public int Mes
        {
            get { return mes; }
            set
            {
                mes = value;
                NotifyOfPropertyChange("Mes");
            }
        }

        public string Nombre
        {
            get { return nombre; }
            set
            {
                nombre = value;
                NotifyOfPropertyChange("Nombre");
            }
        }

        [ExplicitExpansion]
        public ObservableCollection<LineaCodigoCNAEDto> LineasCodigoCnae
        {
            get { return lineasCodigoCnae; }
            set
            {
                lineasCodigoCnae = value;
                NotifyOfPropertyChange("LineasCodigoCnae");
            }
        }

        /// <summary>
        /// Nos permite cambiar el comportamiento del ToValidate
        /// </summary>
        public override IList<BaseDtoWithTypeId<int>> ToValidate
        {
            get
            {
                // Takes the base list and adds one entry per line, so a header with three lines
                // yields the base items plus three. This needs LineasCodigoCnae to be non-null, as
                // the constructor leaves it.
                IList<BaseDtoWithTypeId<int>> result = base.ToValidate;
                
                // Añadido sobreescritura para que pille los cambios de los elementos que tiene dentro de la colección
                LineasCodigoCnae.ToList().ForEach(x => result.Add(x));

                return result;
            }
        }

        public override bool AggregatesHasChanges
        {
            get
            {
                // Returns false when the collection is null or empty. Otherwise it returns true as
                // soon as any line reports HasChangesWithAggregates, without consulting the
                // header's own fields.
                return LineasCodigoCnae != null && LineasCodigoCnae.Any(x => x.HasChangesWithAggregates);
            }
        }

        #endregion

        #region Constructor

        public CodigoCNAEDto()
        {
            // Starts with an empty collection so ToValidate and AggregatesHasChanges can enumerate
            // it at once. Assigning through the property also raises a LineasCodigoCnae
            // notification.
            LineasCodigoCnae = new ObservableCollection<LineaCodigoCNAEDto>();
        }

        #endregion

        #region Methods



        public override string ToString()
        {
            // The month is not zero-padded: Anyo 1, Mes 3 and Nombre "X" format as "1/3 - X".
            return String.Format("{0}/{1} - {2}", Anyo, Mes, Nombre);
        }

        #endregion
    }
}
