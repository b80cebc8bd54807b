/*
 * Holds a regularization cause together with a flag saying whether it is applied, and raises a
 * change notification when either value actually changes. The cause is shown to the user as a
 * translated label, which also serves as the text form of the object. Clone builds a fresh
 * instance and has DtoEntityPropertyReplicator copy this instance's property values into it.
 */
using System;
using System.Xml.Serialization;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Infraestructure.CrossCutting;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Irpf;
using Ralrolio.Core.Application;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Irpf
{
    [MapFrom(typeof(CausaRegularizacionImporteIrpfCalculado))]
    public class CausaRegularizacionImporteIrpfCalculadoDto : BaseDto, ICloneable
    {
        private CausaRegularizacion causaRegularizacion;
        public CausaRegularizacion CausaRegularizacion
        {
            get { return causaRegularizacion; }
            set
            {
                // Assigning the current value returns early, so bindings are not notified of a
                // change that did not happen.
                if (value == causaRegularizacion) return;
                causaRegularizacion = value;
                NotifyOfPropertyChange(() => CausaRegularizacion);
            }
        }

        public string CausaRegularizacionTranslated
        {
            // The resource key is "CausaRegularizacion" joined with the value's string form, so a
            // value written as X looks up the key "CausaRegularizacionX".
            get { return ResourceProviderFactory.TranslateLabel("CausaRegularizacion" + CausaRegularizacion); }
        }

        private bool isApplied;
        public bool IsApplied
        {
            get { return isApplied; }
            set
            {
                if (value == isApplied) return;
                isApplied = value;
                NotifyOfPropertyChange(() => IsApplied);
            }
        }

        public override string ToString()
        {
            return CausaRegularizacionTranslated;
        }

        #region ICloneable Members

        public object Clone()
        {
            CausaRegularizacionImporteIrpfCalculadoDto trabajaCiudadCalculadoDto = new CausaRegularizacionImporteIrpfCalculadoDto();
            // The copier's return value replaces the empty instance created above, and that return
            // value is what Clone hands back.
            trabajaCiudadCalculadoDto = DtoEntityPropertyReplicator.
                CopyPropertyValuesFromDto<CausaRegularizacionImporteIrpfCalculadoDto, CausaRegularizacionImporteIrpfCalculadoDto>(trabajaCiudadCalculadoDto, this, false);
                      
            return trabajaCiudadCalculadoDto;
        }

        #endregion
    }
}
