/*
 * Creates DatosIRPF records for a worker, from an empty shell up to one filled with defaults and
 * with values read from a Ficha. The Ficha overload builds on the defaulted overload, which seeds
 * regularization causes, the perception key and the family and work situation. It then overrides
 * the disability and the Ceuta/Melilla flag from the contract affiliation and the work centre's
 * first address. The remaining methods hand out blank related entities such as ascendants,
 * descendants, fixed amounts and perception keys.
 */
using System;
using System.Linq;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Irpf;
using Ralrolio.Evolution.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Laboral.Domain.Factories.Trabajadores
{
    public class DatosIrpfFactory
    {
        public static DatosIRPF CreateDatosIrpf()
        {
            return new DatosIRPF();
        }

        /// <summary>
        /// Unless withoutCausasRegularizacion is true, the record starts with one entry for each of
        /// Causa1 to Causa11, added in that order through the chained AddCausaRegularizacion calls;
        /// passing true leaves the causes as the bare DatosIRPF has them.
        /// </summary>
        public static DatosIRPF CreateDatosIrpf(ClavePercepcionIrpf defaultClavePercepcionIrpf, Boolean withoutCausasRegularizacion = false)
        {
            var datosIrpf = new DatosIRPF();

            if (!withoutCausasRegularizacion)
            {
                datosIrpf.AddCausaRegularizacion(new CausaRegularizacionImporteIrpfCalculado().WithCausaRegularizacion(CausaRegularizacion.Causa1))
                .AddCausaRegularizacion(new CausaRegularizacionImporteIrpfCalculado().WithCausaRegularizacion(CausaRegularizacion.Causa2))
                .AddCausaRegularizacion(new CausaRegularizacionImporteIrpfCalculado().WithCausaRegularizacion(CausaRegularizacion.Causa3))
                .AddCausaRegularizacion(new CausaRegularizacionImporteIrpfCalculado().WithCausaRegularizacion(CausaRegularizacion.Causa4))
                .AddCausaRegularizacion(new CausaRegularizacionImporteIrpfCalculado().WithCausaRegularizacion(CausaRegularizacion.Causa5))
                .AddCausaRegularizacion(new CausaRegularizacionImporteIrpfCalculado().WithCausaRegularizacion(CausaRegularizacion.Causa6))
                .AddCausaRegularizacion(new CausaRegularizacionImporteIrpfCalculado().WithCausaRegularizacion(CausaRegularizacion.Causa7))
                .AddCausaRegularizacion(new CausaRegularizacionImporteIrpfCalculado().WithCausaRegularizacion(CausaRegularizacion.Causa8))
                .AddCausaRegularizacion(new CausaRegularizacionImporteIrpfCalculado().WithCausaRegularizacion(CausaRegularizacion.Causa9))
                .AddCausaRegularizacion(new CausaRegularizacionImporteIrpfCalculado().WithCausaRegularizacion(CausaRegularizacion.Causa10))
                .AddCausaRegularizacion(new CausaRegularizacionImporteIrpfCalculado().WithCausaRegularizacion(CausaRegularizacion.Causa11));
            }

            datosIrpf.WithClavePercepcionIrpf(defaultClavePercepcionIrpf);

            // These defaults are applied on every call, whatever the flag: family situation
            // CasadoSinConyugeCargo, active worker, general work situation, and resident.
            datosIrpf.SituacionFamiliar = SituacionFamiliar.CasadoSinConyugeCargo;
            datosIrpf.SituacionLaboral = SituacionLaboral.TrabajadorActivo;
            datosIrpf.SituacionLaboralGeneral = true;
            datosIrpf.TrabajadorNoResidente = false;

            return datosIrpf;
        }

        public static DatosIRPF CreateDatosIrpf(Ficha ficha, ClavePercepcionIrpf defaultClavePercepcionIrpf)
        {
            // Always goes through the overload with causes, since withoutCausasRegularizacion is
            // left false; the disability starts at SinDiscapacidad, so a null ficha or a missing
            // affiliation leaves it there.
            var datosIrpf = CreateDatosIrpf(defaultClavePercepcionIrpf);
            datosIrpf.Discapacidad = DiscapacidadEnum.SinDiscapacidad;

            if (ficha != null)
            {
                if (ficha.DatosContrato != null && ficha.DatosContrato.DatosContratoAfiliacion != null)
                {
                    // Percentage bands work as follows: 33 up to but not including 65 gives
                    // Superior33Inferior65, 65 or more gives SuperiorIgual65, and anything under
                    // 33 keeps SinDiscapacidad; for example, 64 maps to the middle band and 65 to
                    // the top one.
                    if (ficha.DatosContrato.DatosContratoAfiliacion.PorcentajeMinusvaliaTrabajador >=33 && ficha.DatosContrato.DatosContratoAfiliacion.PorcentajeMinusvaliaTrabajador < 65)
                    {
                        datosIrpf.Discapacidad = DiscapacidadEnum.Superior33Inferior65;
                    }
                    else
                    {
                        if (ficha.DatosContrato.DatosContratoAfiliacion.PorcentajeMinusvaliaTrabajador >= 65)
                        {
                            datosIrpf.Discapacidad = DiscapacidadEnum.SuperiorIgual65;
                        }
                    }
                }

                if (ficha.DatosIdentificacion != null && ficha.DatosIdentificacion.CentroTrabajo != null)
                {
                    // Only the first address of the work centre is looked at; with no addresses,
                    // the Ceuta/Melilla flag is left untouched.
                    var domicilio = ficha.DatosIdentificacion.CentroTrabajo.Domicilios.FirstOrDefault();
                    if (domicilio != null)
                    {
                        // The flag is only ever set to true here, when the postal code begins with
                        // 51 or 52; no case in this method clears it.
                        if (domicilio.CodigoPostal.StartsWith("51") || domicilio.CodigoPostal.StartsWith("52"))
                        {
                            datosIrpf.RendimientosCeutaMelilla = true;
                        }
                    }
                }
            }

            return datosIrpf;
        }

        public static Ascendiente CreateAscendiente()
        {
            return new Ascendiente();
        }

        public static Descendiente CreateDescendiente()
        {
            return new Descendiente();
        }

        public static ImporteFijoIrpf CreateImporteFijoIrpf()
        {
            return new ImporteFijoIrpf();
        }

        public static CausaRegularizacionImporteIrpfCalculado CreateCausaRegularizacion()
        {
            return new CausaRegularizacionImporteIrpfCalculado();
        }

        public static ClavePercepcionIrpf CreateClavePercepcionIrpf()
        {
            return new ClavePercepcionIrpf();
        }

        public static SubClavePercepcionIrpf CreateSubClavePercepcionIrpf()
        {
            return new SubClavePercepcionIrpf();
        }
    }
}
