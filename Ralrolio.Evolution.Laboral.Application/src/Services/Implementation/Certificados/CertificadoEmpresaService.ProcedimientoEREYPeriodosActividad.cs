/*
 * Builds the XML objects for two Social Security communications. The first is an ERE procedure:
 * GetDatosEmpresaProcedimientoERE and GetDatosProcedimientoERE fill the company and procedure
 * blocks. GetDatosCentroTrabajoAfectado then builds one block per affected centre and passes down
 * to GetDatosTrabajadoresAfectados, GetDatosCalendario and GetPeriodoSuspensionReduccion. The
 * second is activity periods for fixed-discontinuous workers:
 * GenerarPeriodosActividadFijosDiscontinuos_ERE asks GetPeriodosActividadFijosDiscontinuos_ERE for
 * one communication per contribution account (CCC) and serializes each one to its own XML file.
 * That communication is built by GetDatosRepresentante, GetDatosEmpresa and GetDatosTrabajador,
 * which calls GetDatosActividad.
 */
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Application.Dto.Auxiliar;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Certificados;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Enums.Certificados;
using Ralrolio.Evolution.Laboral.Domain.Enums.ERE;
using Ralrolio.Evolution.Laboral.Domain.XML.Certificados;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Certificados
{
    /// <summary>
    /// Implementing CertificadoEmpresaService interface class.
    /// </summary>
    public partial class CertificadoEmpresaService : Interfaces.Certificados.ICertificadoEmpresaService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        #region Certificados

        /// <summary>
        /// Builds the company block of an ERE communication. It reloads the EmpresaLaboral through
        /// RepositoryFactory by the DTO's id, then combines the company's fiscal data, its main
        /// centre's Social Security configuration and the procedure's own flags and dates from the
        /// DTO.
        /// </summary>
        private DATOS_EMPRESA_TYPE GetDatosEmpresaProcedimientoERE(ProcedimientoEREDto procedimientoERE)
        {
            DATOS_EMPRESA_TYPE empresa = new DATOS_EMPRESA_TYPE();
            EmpresaLaboral empresaLaboral = RepositoryFactory.GetById<EmpresaLaboral>(procedimientoERE.EmpresaLaboral.Id);

            // Keeps the first 9 characters and then left-pads with '0' to exactly 9, so an
            // 8-character identifier gains one leading zero.
            empresa.CIFNIF = empresaLaboral.Empresa.NifCif.SubstringSafe(0, 9).Safe().PadLeft(9, '0');
            // The general account code is read only when the main centre has a configuration with
            // an accounts list; otherwise the account part of the CCC is built from an empty
            // string.
            string codAccesoCuentaCotizacion = empresaLaboral.MainCentro.ConfiguracionSeguridadSocial != null && empresaLaboral.MainCentro.ConfiguracionSeguridadSocial.CuentasCotizacion != null ? empresaLaboral.MainCentro.ConfiguracionSeguridadSocial.GetCodigoCuentaCotizacion(TipoCuentaCotizacionEnum.General, false, false) : string.Empty;
            string regimenLaboralCCC = empresaLaboral.MainCentro.ConfiguracionSeguridadSocial != null ? empresaLaboral.MainCentro.ConfiguracionSeguridadSocial.RegimenLaboral.CodigoSeguridadSocial : string.Empty;
            // The CCC is the regime code at width 4 followed by the account code at width 11, both
            // zero-filled on the left.
            empresa.CCC = regimenLaboralCCC.SubstringPadLeftSafe(4, '0') + codAccesoCuentaCotizacion.SubstringPadLeftSafe(11, '0');
            empresa.NombreEmpresa = empresaLaboral.Empresa.GetRazonSocialPersonaJuridica().SubstringPadRightSafe(50);
            empresa.Domicilio = empresaLaboral.Empresa.DomicilioFiscal.ComponerDireccion().SubstringPadRightSafe(60);
            // Localidad is the population code at width 5; it stays empty when the fiscal address
            // has no population.
            empresa.Localidad = empresaLaboral.Empresa.DomicilioFiscal.Poblacion != null ? empresaLaboral.Empresa.DomicilioFiscal.Poblacion.Codigo.SubstringPadLeftSafe(5, '0') : string.Empty;
            empresa.Naturaleza = procedimientoERE.Naturaleza.GetValueAttribute();
            empresa.EmpresaConBeneficios = procedimientoERE.EmpresaConBeneficios.ValorSiltraNullable();
            empresa.FechaDecisionEmpresarial = procedimientoERE.FechaDecisionEmpresarial.ValorSiltra();
            // The three optional dates are converted only when present and otherwise stay null.
            empresa.FechaResolAutoridadLaboral = procedimientoERE.FechaResolAutoridadLaboral != null ? procedimientoERE.FechaResolAutoridadLaboral.Value.ValorSiltra() : null;
            empresa.FechaInformeAAPP = procedimientoERE.FechaInformeAAPP != null ? procedimientoERE.FechaInformeAAPP.Value.ValorSiltra() : null;
            empresa.FechaResolucionJudicial = procedimientoERE.FechaResolucionJudicial != null ? procedimientoERE.FechaResolucionJudicial.Value.ValorSiltra() : null;

            // Only the first representative of the main centre flagged FirmaSeguridadSocial is
            // reported. When none is flagged, Datos_Representante is never created.
            Representante representante = empresaLaboral.MainCentro.Representantes.Where(x => x.FirmaSeguridadSocial).FirstOrDefault();
            if (representante != null)
            {
                empresa.Datos_Representante = new DATOS_REPRESENTANTE_TYPE();
                empresa.Datos_Representante.CIFNIF = representante.NifCif.SubstringSafe(0, 9).Safe().PadLeft(9, '0');
                // Name is cut to 15 characters and surname to 20, with accents removed, before
                // they are placed in the representative block.
                empresa.Datos_Representante.Nombre = representante.Nombre.SubstringSafe(0, 15).RemoveAccents();
                empresa.Datos_Representante.Apellido1 = representante.Apellido.SubstringSafe(0, 20).RemoveAccents();
            }
            return empresa;
        }

        /// <summary>
        /// Builds the procedure block from the DTO alone. Numero joins the number part (width 5)
        /// and the year part (width 4) with a '/'. The enum fields are written through their value
        /// attributes, and the remaining values are converted with ValorSiltra.
        /// </summary>
        private DATOS_PROCEDIMIENTO_TYPE GetDatosProcedimientoERE(ProcedimientoEREDto procedimientoERE)
        {
            return new DATOS_PROCEDIMIENTO_TYPE
            {
                Numero = procedimientoERE.NumeroERE.ToString().SubstringPadLeftSafe(5, '0') + "/" + procedimientoERE.AnyoERE.ToString().SubstringPadLeftSafe(4, '0'),
                AmbitoTerritorial = procedimientoERE.AmbitoTerritorial.GetValueAttribute(),
                TipoProcedimiento = procedimientoERE.TipoProcedimiento.GetValueAttribute(),
                CausaAlegada = procedimientoERE.CausaAlegada.GetValueAttribute(),
                Acuerdo = procedimientoERE.Acuerdo.ValorSiltra(),
                PeriodoAplicacionDesde = procedimientoERE.PeriodoAplicacionDesde.ValorSiltra(),
                PeriodoAplicacionHasta = procedimientoERE.PeriodoAplicacionHasta.ValorSiltra()
            };
        }

        /// <summary>
        /// Returns one block per distinct centre that has at least one selected worker, each centre
        /// reloaded by id. When no worker is selected the result is an empty array.
        /// </summary>
        private DATOS_CENTRO_TRABAJO_TYPE[] GetDatosCentroTrabajoAfectado(ProcedimientoEREDto procedimientoERE)
        {
            List<DATOS_CENTRO_TRABAJO_TYPE> datosCentroTrabajoLaboral = new List<DATOS_CENTRO_TRABAJO_TYPE>();
            IList<int> centros = procedimientoERE.Trabajadores.Where(x => x.IsSelected).Select(x => x.CentroId).Distinct().ToList();

            foreach (int centroId in centros)
            {
                Centro centro = RepositoryFactory.GetById<Centro>(centroId);

                DATOS_CENTRO_TRABAJO_TYPE datosCentroTrabajoAfectado = new DATOS_CENTRO_TRABAJO_TYPE();
                // The identifier comes from the DTO's EmpresaLaboral, not from the centre, so
                // every centre block carries the same company CIF/NIF.
                datosCentroTrabajoAfectado.CIFNIF = procedimientoERE.EmpresaLaboral.NifCif.SubstringSafe(0, 9).Safe().PadLeft(9, '0');
                // Same CCC composition as the company block, but from this centre's own
                // configuration.
                string codAccesoCuentaCotizacion = centro.ConfiguracionSeguridadSocial != null && centro.ConfiguracionSeguridadSocial.CuentasCotizacion != null ? centro.ConfiguracionSeguridadSocial.GetCodigoCuentaCotizacion(TipoCuentaCotizacionEnum.General, false, false) : string.Empty;
                string regimenLaboralCCC = centro.ConfiguracionSeguridadSocial != null ? centro.ConfiguracionSeguridadSocial.RegimenLaboral.CodigoSeguridadSocial : string.Empty;
                datosCentroTrabajoAfectado.CCC = regimenLaboralCCC.SubstringPadLeftSafe(4, '0') + codAccesoCuentaCotizacion.SubstringPadLeftSafe(11, '0');

                // Only the address whose DomicilioSocial id is "SOC" is used. With no address list
                // or no such entry, both Domicilio and Localidad stay empty.
                var domicilio = centro.Domicilios != null ? centro.Domicilios.Where(x => x.DomicilioSocial.Id == "SOC").FirstOrDefault() : null;
                datosCentroTrabajoAfectado.Domicilio = domicilio != null ? domicilio.ComponerDireccion().SubstringPadRightSafe(60) : string.Empty;
                datosCentroTrabajoAfectado.Localidad = domicilio != null && domicilio.Poblacion != null ? domicilio.Poblacion.Codigo.SubstringPadLeftSafe(5, '0') : string.Empty;

                // This passes only the selected workers of the centre, so unselected workers
                // of an affected centre are not reported.
                datosCentroTrabajoAfectado.Datos_Trabajador_Afectado = GetDatosTrabajadoresAfectados(procedimientoERE.Trabajadores.Where(x => x.CentroId == centroId && x.IsSelected).ToList());

                datosCentroTrabajoLaboral.Add(datosCentroTrabajoAfectado);
            }

            return datosCentroTrabajoLaboral.ToArray();
        }

        /// <summary>
        /// Produces one affected-worker entry per DTO, in list order. An empty list gives an empty
        /// array.
        /// </summary>
        private DATOS_TRABAJADOR_AFECTADO_TYPE[] GetDatosTrabajadoresAfectados(List<TrabajadorListEREDto> trabajadores)
        {
            IList<DATOS_TRABAJADOR_AFECTADO_TYPE> datosTrabajador = new List<DATOS_TRABAJADOR_AFECTADO_TYPE>();

            foreach (TrabajadorListEREDto trabajador in trabajadores)
            {
                DATOS_TRABAJADOR_AFECTADO_TYPE datosTrabajadorItem = new DATOS_TRABAJADOR_AFECTADO_TYPE();
                // Identifier cut to 9 and zero-padded on the left to 9, name cut to 15 and surname
                // to 20 without accents, matching the representative formatting above.
                datosTrabajadorItem.NIFNIE = trabajador.NifCif.SubstringSafe(0, 9).Safe().PadLeft(9, '0');
                datosTrabajadorItem.Nombre = trabajador.Nombre.SubstringSafe(0, 15).RemoveAccents();
                datosTrabajadorItem.Apellido1 = trabajador.Apellido.SubstringSafe(0, 20).RemoveAccents();
                datosTrabajadorItem.TipoTransaccion = trabajador.TipoTransaccion.GetValueAttribute();
                datosTrabajadorItem.TipoProcedimiento = trabajador.TipoProcedimiento.GetValueAttribute();
                // What the calendar contains depends on the worker's TipoProcedimiento; see
                // GetDatosCalendario.
                datosTrabajadorItem.Datos_Calendario = GetDatosCalendario(trabajador);
                datosTrabajador.Add(datosTrabajadorItem);
            }

            return datosTrabajador.ToArray();
        }

        /// <summary>
        /// Fills only the calendar fields that match the worker's procedure type. Extincion gets
        /// the end date. Suspension gets its periods. Reduccion gets its periods plus percentage
        /// and reduction type. Any other value returns an empty calendar.
        /// </summary>
        private DATOS_CALENDARIOTYPE GetDatosCalendario(TrabajadorListEREDto trabajador)
        {
            DATOS_CALENDARIOTYPE datosCalendario = new DATOS_CALENDARIOTYPE();
            switch (trabajador.TipoProcedimiento)
            {
                case TipoProcedimientoEnum.Extincion:
                    datosCalendario.FechaExtincion = trabajador.DatosCalendario.FechaExtincion.ValorSiltra();
                    break;
                case TipoProcedimientoEnum.Suspension:
                    datosCalendario.Periodo_SuspReduc = GetPeriodoSuspensionReduccion(trabajador);
                    break;
                case TipoProcedimientoEnum.Reduccion:
                    datosCalendario.Periodo_SuspReduc = GetPeriodoSuspensionReduccion(trabajador);
                    // The formatted percentage is left-padded with '0' to 4 characters, so a
                    // formatted "50" becomes "0050".
                    datosCalendario.PorcentajeReduccion = trabajador.DatosCalendario.PorcentajeReduccion.ValorSiltra().Safe().PadLeft(4, '0');
                    datosCalendario.TipoReduccion = trabajador.DatosCalendario.TipoReduccion.GetValueAttribute();
                    break;
                default:
                    break;
            }
            return datosCalendario;
        }

        /// <summary>
        /// Converts each suspension or reduction period of the worker into a Desde/Hasta pair,
        /// keeping the DTO order.
        /// </summary>
        private PERIODO_SUSP_TYPE[] GetPeriodoSuspensionReduccion(TrabajadorListEREDto trabajador)
        {
            IList<PERIODO_SUSP_TYPE> listaPeriodosSuspensionReduccion = new List<PERIODO_SUSP_TYPE>();
            foreach (PeriodoSuspReducDto periodoSuspReduccion in trabajador.DatosCalendario.PeriodosSuspReduc)
            {
                PERIODO_SUSP_TYPE periodoSuspensionReduccion = new PERIODO_SUSP_TYPE();
                periodoSuspensionReduccion.Desde = periodoSuspReduccion.Desde.ValorSiltra();
                periodoSuspensionReduccion.Hasta = periodoSuspReduccion.Hasta.ValorSiltra();

                // Reduction hours are attached only for Reduccion workers; for Suspension,
                // Horario_Reduccion is left unset.
                if (trabajador.TipoProcedimiento == TipoProcedimientoEnum.Reduccion)
                {
                    IList<HORARIO_REDUCCIONTYPE> horarios = new List<HORARIO_REDUCCIONTYPE>();
                    foreach (HorarioReduccionDto horario in periodoSuspReduccion.HorariosReduccion)
                    {
                        HORARIO_REDUCCIONTYPE horarioItem = new HORARIO_REDUCCIONTYPE();
                        // Hours are converted with ValorHoraSiltra, not the date conversion used
                        // for the period bounds.
                        horarioItem.Desde = horario.Desde.ValorHoraSiltra();
                        horarioItem.Hasta = horario.Hasta.ValorHoraSiltra();
                        horarios.Add(horarioItem);
                    }

                    periodoSuspensionReduccion.Horario_Reduccion = horarios.ToArray();
                }

                listaPeriodosSuspensionReduccion.Add(periodoSuspensionReduccion);
            }

            return listaPeriodosSuspensionReduccion.ToArray();
        }

        /// <summary>
        /// Writes one XML file per CCC communication into the given folder. It returns one result
        /// line per file holding the company CIF, the CCC key, the file path and the communication
        /// object. No file is written and an empty list is returned when no communication is built.
        /// </summary>
        public IList<LineaResultadoCalculoDto> GenerarPeriodosActividadFijosDiscontinuos_ERE(string path, EmpresaListDto empresa, IList<Laboral.Application.Dto.Listados.TrabajadorListadoCalendarioDto> trabajadoresSelected, DateTime periodo, TipoActividadEnum tipoActividad, string numeroERE)
        {
            DateTime desde = periodo.StartOfMonth();
            DateTime hasta = periodo.EndOfMonth();

            List<LineaResultadoCalculoDto> lstResultados = new List<LineaResultadoCalculoDto>();

            // Ensures a trailing backslash so the file name built below lands inside the folder,
            // e.g. "C:\out" becomes "C:\out\".
            if (!path.EndsWith("\\")) path += "\\";

            Dictionary<string, COMUNICACION_UNICATYPE> listadoComunicaciones = GetPeriodosActividadFijosDiscontinuos_ERE(empresa, trabajadoresSelected, periodo, tipoActividad, numeroERE);

            if (listadoComunicaciones.Count > 0)
            {
                foreach (KeyValuePair<string, COMUNICACION_UNICATYPE> item in listadoComunicaciones)
                {
                    // The file name is path + "PerActTrabERE" + "_" + CCC key + "_" + current
                    // timestamp + ".xml". The timestamp format puts day, month and year first.
                    string nameExportPath = string.Format("{0}{1}_{2}_{3}{4}", path, "PerActTrabERE", item.Key, DateTime.Now.ToString("ddMMyyyyhhmmss"), ".xml");

                    XmlSerializer serializer = new XmlSerializer(typeof(COMUNICACION_UNICATYPE));
                    // The writer is closed after each file so its content is flushed before the
                    // path is reported in the results.
                    TextWriter textWriter = new StreamWriter(nameExportPath);
                    serializer.Serialize(textWriter, item.Value);
                    textWriter.Close();
                    // Columna01 is the company CIF already truncated and padded by
                    // GetDatosEmpresa.
                    lstResultados.Add(new LineaResultadoCalculoDto() { Columna01 = item.Value.Datos_Empresa.CIF_NIF, Columna02 = item.Key, Columna03 = nameExportPath, ObjetoExtra = item.Value });
                }
            }
            return lstResultados;
        }

        /// <summary>
        /// One communication of activity periods per contribution account of the selected workers.
        /// </summary>
        public Dictionary<string, COMUNICACION_UNICATYPE> GetPeriodosActividadFijosDiscontinuos_ERE(EmpresaListDto empresa, IList<Laboral.Application.Dto.Listados.TrabajadorListadoCalendarioDto> trabajadoresSelected, DateTime periodo, TipoActividadEnum tipoActividad, string numeroERE)
        {
            // Groups the selected workers by their CCC value and keys the result by that CCC. For
            // each group, the representative and company blocks come from its first worker, and
            // Datos_Trabajador lists every worker of the group in input order.
            Dictionary<string, COMUNICACION_UNICATYPE> listadoComunicaciones = new Dictionary<string, COMUNICACION_UNICATYPE>();

            IList<IGrouping<string, Laboral.Application.Dto.Listados.TrabajadorListadoCalendarioDto>> byCCC = trabajadoresSelected.GroupBy(x => x.CCC).ToList();

            foreach (IGrouping<string, Laboral.Application.Dto.Listados.TrabajadorListadoCalendarioDto> lstTrabajadoresBySS in byCCC)
            {
                COMUNICACION_UNICATYPE comunicacionUnica = new COMUNICACION_UNICATYPE();

                if (!listadoComunicaciones.ContainsKey(lstTrabajadoresBySS.Key))
                {
                    // Only the first worker's representative and company fields are read, so every
                    // worker sharing a CCC is reported under that worker's representative and
                    // company data.
                    comunicacionUnica.Datos_Representante = GetDatosRepresentante(lstTrabajadoresBySS.ToList()[0]);
                    comunicacionUnica.Datos_Empresa = GetDatosEmpresa(lstTrabajadoresBySS.ToList()[0], numeroERE);

                    listadoComunicaciones[lstTrabajadoresBySS.Key] = comunicacionUnica;
                }
                else
                {
                    comunicacionUnica = listadoComunicaciones[lstTrabajadoresBySS.Key];
                }

                IList<TRABAJADORTYPE> datosTrabajadores = new List<TRABAJADORTYPE>();

                foreach (var trabajadorDto in lstTrabajadoresBySS.ToList())
                {
                    TRABAJADORTYPE datosTrabajador = GetDatosTrabajador(trabajadorDto, tipoActividad, numeroERE);
                    datosTrabajadores.Add(datosTrabajador);
                }

                // Assigns the whole array at once, replacing any worker list the communication
                // already held.
                comunicacionUnica.Datos_Trabajador = datosTrabajadores.ToArray();
            }

            return listadoComunicaciones;
        }

        /// <summary>
        /// Maps the representative fields carried on the worker row. NIF is cut and zero-padded to
        /// 9, name is cut to 20 and first surname to 15, with accents removed.
        /// </summary>
        private REPRESENTANTETYPE GetDatosRepresentante(Laboral.Application.Dto.Listados.TrabajadorListadoCalendarioDto trabajador)
        {
            REPRESENTANTETYPE datosRepresentante = new REPRESENTANTETYPE();

            datosRepresentante.CIF_NIF = trabajador.NifCifRepresentante.SubstringSafe(0, 9).Safe().PadLeft(9, '0');
            datosRepresentante.Nombre = trabajador.NombreRepresentante.SubstringSafe(0, 20).Safe().RemoveAccents();
            datosRepresentante.Apellido1 = trabajador.ApellidoRepresentante.SubstringSafe(0, 15).Safe().RemoveAccents();
            // The second surname is set only when it has non-blank text. A null, empty or
            // whitespace-only value leaves Apellido2 null.
            if(!string.IsNullOrEmpty(trabajador.SegundoApellidoRepresentante) && !string.IsNullOrEmpty(trabajador.SegundoApellidoRepresentante.Safe().Trim())) 
             datosRepresentante.Apellido2 = trabajador.SegundoApellidoRepresentante.SubstringSafe(0, 20).Safe().RemoveAccents();

            return datosRepresentante;
        }

        private EMPRESATYPE GetDatosEmpresa(Laboral.Application.Dto.Listados.TrabajadorListadoCalendarioDto trabajador, string numeroERE)
        {
            EMPRESATYPE datosEmpresa = new EMPRESATYPE();

            datosEmpresa.CIF_NIF = trabajador.CifEmpresa.SubstringSafe(0, 9).Safe().PadLeft(9, '0');
            // The regime code is left-padded to 4 and the CCC appended, then the result is cut and
            // zero-padded to 15. For example, "111" and "28123456789" give "0111" + "28123456789"
            // = "011128123456789".
            datosEmpresa.CCC = (trabajador.CodigoSeguridadSocial.PadLeft(4, '0') + trabajador.CCC.Safe()).SubstringSafe(0, 15).PadLeft(15, '0');

            // Numero_ERE is set only when the ERE number splits into exactly two parts on '/'. The
            // parts are padded to 5 and 4 and joined without the slash, so "123/2023" becomes
            // "001232023". Any other form leaves it unset.
            if (!string.IsNullOrEmpty(numeroERE))
            {
                IList<string> splittedNumeroERE = numeroERE.Split('/').ToList();

                if (splittedNumeroERE.Count == 2)
                {
                    datosEmpresa.Numero_ERE = splittedNumeroERE[0].Safe().PadLeft(5, '0') + splittedNumeroERE[1].Safe().PadLeft(4, '0');
                }
            }

            return datosEmpresa;
        }

        /// <summary>
        /// Each worker entry carries the identifier, cut and zero-padded to 9, plus its activity
        /// block.
        /// </summary>
        private TRABAJADORTYPE GetDatosTrabajador(Laboral.Application.Dto.Listados.TrabajadorListadoCalendarioDto trabajador, TipoActividadEnum tipoActividad, string numeroERE)
        {
            TRABAJADORTYPE datosTrabajador = new TRABAJADORTYPE();

            datosTrabajador.NIF_NIE = trabajador.NifCif.SubstringSafe(0, 9).Safe().PadLeft(9, '0');
            datosTrabajador.Datos_Actividad = GetDatosActividad(trabajador, tipoActividad, numeroERE);

            return datosTrabajador;
        }

        private DATOS_ACTIVIDADTYPE GetDatosActividad(Laboral.Application.Dto.Listados.TrabajadorListadoCalendarioDto trabajador, TipoActividadEnum tipoActividad, string numeroERE)
        {
            DATOS_ACTIVIDADTYPE datosActividad = new DATOS_ACTIVIDADTYPE();

            // The default coefficient "04" applies when an ERE number is given or the activity
            // type is Frutas_hortalizas_transformadas; otherwise the coefficient stays unset.
            if (!string.IsNullOrEmpty(numeroERE) || tipoActividad == TipoActividadEnum.Frutas_hortalizas_transformadas) datosActividad.Coeficiente_Actividad = "04";
            
            // A non-empty coefficient on the worker row overrides the default above, so this step
            // must stay after it.
            if (!string.IsNullOrEmpty(trabajador.CoeficienteActividadFrutasHortalizas))
            {
                datosActividad.Coeficiente_Actividad = trabajador.CoeficienteActividadFrutasHortalizas;
            }

            datosActividad.Periodo_Actividad = GetPeriodoActividad(trabajador);

            return datosActividad;
        }
        #endregion
    }
}
