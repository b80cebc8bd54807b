/*
 * Imports worker rows from a DataTable into domain workers, and also holds helpers that build
 * companies, fiscal addresses and labour companies with their work centres from one table per
 * company. TraspasarTrabajadores collects the distinct company codes in the rows and loads the
 * matching EmpresaLaboral records. It passes them with the table to
 * InsertTrabajadoresAltasMasivas, then saves each worker that comes back. That method groups rows
 * by company and worker code. It reuses an existing worker or creates one from the first row whose
 * centre resolves, and turns further rows into Fichas through CreateFicha. The company helpers
 * read a table's first row as the main centre and its remaining rows as extra centres.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.CrossCutting;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Validation.DataAnnotations.Identification;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Domain.Factories.Empresas;
using Ralrolio.Evolution.Domain.Specifications.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Implementation.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Traspaso;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Factories.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Factories.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Specifications;
using Ralrolio.Evolution.Laboral.Domain.Specifications.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Traspaso
{
    public partial class ImportLaboralService : IImportEmpresaLaboralService
    {
        /// <summary>
        /// The table is passed by ref but is only read here and in the methods it calls.
        /// </summary>
        public void TraspasarTrabajadores(ref DataTable trabajadores)
        {
            var codigosEmpresas = new List<string>();
            if (trabajadores != null)
            {
                foreach (DataRow row in trabajadores.Rows)
                {
                    // Duplicates are skipped with a list lookup, so rows with codes A, B, A yield
                    // the list [A, B].
                    var codigoEmpresa = row.Field<string>("CodigoEmpresa");
                    if (!codigosEmpresas.Contains(codigoEmpresa)) codigosEmpresas.Add(codigoEmpresa);
                }
            }
            // Only companies whose Empresa.Codigo appears in the rows are loaded; codes with no
            // matching company find nothing and their rows are ignored later.
            var empresasLaboral =
                RepositoryFactory.GetAll<EmpresaLaboral>()
                    .Where(x => codigosEmpresas.Contains(x.Empresa.Codigo))
                    .ToList();
            IList<Trabajador> trabajadoresDominio = InsertTrabajadoresAltasMasivas(empresasLaboral, trabajadores);

            // New and existing workers go through the same SaveOrUpdate call, one at a time.
            foreach (var trabajador in trabajadoresDominio)
            {
                RepositoryFactory.SaveOrUpdate(trabajador);
            }
        }

        /// <summary>
        /// Returns the workers to persist: existing ones that have fichas and new ones built from a
        /// row with a resolvable centre.
        /// </summary>
        private IList<Trabajador> InsertTrabajadoresAltasMasivas(IList<EmpresaLaboral> empresasLaboral, DataTable trabajadoresTable)
        {
            IList<Trabajador> trabajadores = new List<Trabajador>();

            // Rows are grouped by the pair of company code and worker code. A null code counts as
            // empty via Safe(), so rows with a missing code group together.
            var dicTrabajadores =
            (from DataRow row in trabajadoresTable.Rows
             group row by new { CodigoEmpresa = row.Field<string>("CodigoEmpresa").Safe(), CodigoTrabajador = row.Field<string>("CodigoTrabajador").Safe() }
                 into g
                 select new { g.Key, rows = g.ToList() }).ToDictionary(k => k.Key, v => v.rows);

            // Each entry holds every row for one company and worker pair, and the group is never
            // empty.
            foreach (var pair in dicTrabajadores)
            {
                // The codes are read raw from the first row, without Safe(), so a group keyed on
                // empty strings may still look up a null code.
                string codigoEmpresa = pair.Value.FirstOrDefault().Field<string>("CodigoEmpresa");
                string codigoTrabajador = pair.Value.FirstOrDefault().Field<string>("CodigoTrabajador");
                // A group whose company was not loaded is skipped entirely.
                EmpresaLaboral empresaLaboral = empresasLaboral.Where(x => x.Empresa.Codigo == codigoEmpresa).FirstOrDefault();
                if (empresaLaboral != null)
                {
                    // One repository query per group looks for a worker with this code that
                    // already exists in this company.
                    Trabajador trabajador = RepositoryFactory.GetAll<Trabajador>().Where(x => x.Empresa != null && x.Empresa.Id == empresaLaboral.Id && x.CodigoTrabajador == codigoTrabajador).FirstOrDefault();
                    if (trabajador != null)
                    {
                        foreach (var row in pair.Value)
                        {
                            // Reset to 1 for every row, but CreateFicha overwrites it from the
                            // worker's existing fichas, so numbering continues from the highest
                            // one.
                            int numFicha = 1;
                            Ficha ficha = CreateFicha(trabajadoresTable, empresaLaboral, trabajador, row, ref numFicha);
                            // A null ficha means the row's centre did not resolve, and that row is
                            // dropped without notice.
                            if (ficha != null) trabajador.Fichas.Add(ficha);
                        }
                        // An existing worker is returned if it has any ficha at all, counting
                        // fichas it already had before this import.
                        if (trabajador != null && trabajador.Fichas != null && trabajador.Fichas.Count > 0) trabajadores.Add(trabajador);
                    }
                    else
                    {
                        // For a worker not yet stored, the first row with a resolvable centre
                        // creates the worker. Every later row in the group becomes a ficha on that
                        // new worker.
                        foreach (var row in pair.Value)
                        {
                            if (trabajador == null)
                            {
                                string codigoCentro = string.Empty;
                                // Without a CodigoCentro column the code stays empty, so only a
                                // centre with an empty code can match.
                                if (trabajadoresTable.Columns.Contains("CodigoCentro")) codigoCentro = row.Field<string>("CodigoCentro");
                                var centro = empresaLaboral.Centros.Where(x => x.Codigo == codigoCentro).FirstOrDefault();
                                // Falls back to the main centre when no entry in Centros carries
                                // the code.
                                if (centro == null && empresaLaboral.MainCentro.Codigo == codigoCentro) centro = empresaLaboral.MainCentro;
                                // Rows ahead of the first resolvable centre are skipped, and if
                                // none resolves, no worker is created for the group.
                                if (centro == null) continue;
                                // The row that creates the worker is not passed to CreateFicha in
                                // this loop.
                                trabajador = CreateTrabajador(empresaLaboral, centro, row);
                            }
                            else
                            {
                                int numFicha = 1;
                                Ficha ficha = CreateFicha(trabajadoresTable, empresaLaboral, trabajador, row, ref numFicha);
                                if (ficha != null) trabajador.Fichas.Add(ficha);
                            }
                        }
                        if (trabajador != null) trabajadores.Add(trabajador);
                    }
                }
            }
            return trabajadores;
        }

        /// <summary>
        /// Returns null when the row's centre cannot be found in the company. numFicha receives the
        /// number actually used.
        /// </summary>
        private Ficha CreateFicha(DataTable trabajadoresTable, EmpresaLaboral empresaLaboral, Trabajador trabajador, DataRow row, ref int numFicha)
        {
            // For example, a worker with fichas numbered 1 and 3 gets 4. A worker without fichas
            // keeps the caller's value.
            if (trabajador.Fichas != null && trabajador.Fichas.Count > 0) numFicha = trabajador.Fichas.Max(x => x.Numero) + 1;
            // The ficha is built before the centre check and is discarded if the centre is
            // missing.
            var ficha = TrabajadorFactory.CreateFicha(numFicha);
            string codigoCentro = string.Empty;
            if (trabajadoresTable.Columns.Contains("CodigoCentro")) codigoCentro = row.Field<string>("CodigoCentro");
            var centro = empresaLaboral.Centros.Where(x => x.Codigo == codigoCentro).FirstOrDefault();
            if (centro == null && empresaLaboral.MainCentro.Codigo == codigoCentro) centro = empresaLaboral.MainCentro;
            if (centro == null) return null;
            RellenarFicha(trabajador, ficha, empresaLaboral, centro, row);
            return ficha;
        }

        /// <summary>
        /// Each dictionary key is a company code, and its table must have at least one row, because
        /// row 0 supplies the company data.
        /// </summary>
        private IList<Empresa> InsertEmpresas(Dictionary<string, DataTable> dictionary)
        {
            IList<Empresa> empresas = new List<Empresa>();
            foreach (var pair in dictionary)
            {
                Empresa empresa = EmpresaFactory.CreateEmpresa();
                DataRow mainCentro = pair.Value.Rows[0];
                empresa.Codigo = pair.Key;
                // The NIF/CIF read here drives the choice between a legal and a natural person in
                // PersonaFisicaJuridica.
                empresa.NifCif = mainCentro.Field<string>("NifEmpresa");
                string nombreEmpresa = mainCentro.Field<string>("NombreEmpresa");

                PersonaFisicaJuridica(empresa, mainCentro, nombreEmpresa);

                AsignarDomicilioFiscal(empresa, mainCentro);

                empresas.Add(empresa);
            }
            return empresas;
        }

        private void AsignarDomicilioFiscal(Empresa empresa, DataRow mainCentro)
        {
            Domicilio domicilioFiscal = DomicilioFactory.CreateDomicilio();
            domicilioFiscal.NombreVia = mainCentro.Field<string>("Direccion");
            // The postal code passes through SubstringPadLeftSafe with length 5 and '0' before it
            // serves as a lookup key for the town.
            domicilioFiscal.CodigoPostal = mainCentro.Field<string>("CodigoPostal").SubstringPadLeftSafe(5, '0');
            // The town is matched by name first, then by the postal code. The province comes from
            // the town, otherwise from the Provincia column by name, and otherwise stays null.
            Poblacion poblacion = Poblaciones.Where(x => x.Nombre == mainCentro.Field<string>("LocalidadPoblacion")).FirstOrDefault();
            if (poblacion == null) poblacion = Poblaciones.Where(x => x.CodigoPostal == domicilioFiscal.CodigoPostal).FirstOrDefault();
            // WithPoblacion is called even when no town was found, so the value passed may be
            // null.
            domicilioFiscal.WithPoblacion(poblacion);
            if (poblacion != null) domicilioFiscal.WithProvincia(poblacion.Provincia);
            if (domicilioFiscal.Provincia == null)
            {
                Provincia provincia = Provincias.Where(x => x.Nombre == mainCentro.Field<string>("Provincia")).FirstOrDefault();
                if (provincia != null)
                {
                    domicilioFiscal.WithProvincia(provincia);
                }
            }
            domicilioFiscal.Telefono = mainCentro.Field<string>("TelefonoFijo");
            empresa.AssignDomicilioFiscal(domicilioFiscal);
        }

        private void PersonaFisicaJuridica(Empresa empresa, DataRow mainCentro, string nombreEmpresa)
        {
            // A valid CIF makes the company a legal entity named by its razón social. Otherwise
            // the full name is split into a first name and two surnames, and the company becomes a
            // natural person.
            if (NifCifValidationFunctions.ValidateCIF(empresa.NifCif))
            {
                empresa.WithRazonSocial(nombreEmpresa);
                empresa.TipoEntidad = TipoEntidadJuridica;
            }
            else
            {
                string nombre = string.Empty; string apellido = string.Empty; string segundoApellido = string.Empty;
                nombreEmpresa.SplitNombreCompleto(ref nombre, ref apellido, ref segundoApellido);
                empresa.Nombre = nombre;
                empresa.Apellido = apellido;
                empresa.SegundoApellido = segundoApellido;
                empresa.TipoEntidad = TipoEntidadFisica;
            }
            // NombreEmpresa is set the same way in both branches.
            empresa.NombreEmpresa = mainCentro.Field<string>("NombreEmpresa");
        }

        /// <summary>
        /// Every company code must be a key in the dictionary, or the indexer throws. Null or empty
        /// input still returns an empty list.
        /// </summary>
        private IList<EmpresaLaboral> InsertEmpresasLaboral(IList<Empresa> empresas, Dictionary<string, DataTable> dictionary, IList<ConvenioMaestro> convenios)
        {
            IList<EmpresaLaboral> empresasLaboral = new List<EmpresaLaboral>();
            if (empresas != null && empresas.Count > 0)
            {
                foreach (var empresa in empresas)
                {
                    EmpresaLaboral empresaLaboral = CreateEmpresa(empresa);
                    Centro mainCentro = CreateMainCentro(empresa, dictionary, empresaLaboral, convenios);
                    empresaLaboral.AssignMainCentro(mainCentro);
                    empresasLaboral.Add(empresaLaboral);
                    // Starts at 1 because row 0 became the main centre; each later row adds one
                    // extra centre.
                    for (int i = 1; i < dictionary[empresa.Codigo].Rows.Count; i++)
                    {
                        DataRow row = dictionary[empresa.Codigo].Rows[i];
                        Centro centro = CreateCentro(empresa, dictionary, row, empresaLaboral, convenios);
                        empresaLaboral.AddCentro(centro);
                    }
                }
            }

            // Saving happens only after every company and its centres are fully built.
            foreach (var empresaLaboral in empresasLaboral)
            {
                EmpresaLaboral empresa = empresaLaboral;
                RepositoryFactory.SaveOrUpdate(empresa);
            }
            return empresasLaboral;
        }

        private EmpresaLaboral CreateEmpresa(Empresa empresa)
        {
            EmpresaLaboral empresaLaboral = null;
            // Every company gets the same master records, each fetched with GetSingleMatching by a
            // specification. These are the ones named general regime, quarterly period, telematic
            // and state IRPF presentation and Spain, plus the ConceptosPagasGarantias with code 2.
            empresaLaboral = EmpresaLaboralFactory.CreateEmpresa(empresa,
                                                                EmpresaLaboralService.CreateCondicionesCalculoEmpresa(),
                                                                RepositoryFactory.GetSingleMatching(EmpresaLaboralSpecification.GetRegimenGeneral()),
                                                                RepositoryFactory.GetSingleMatching(EmpresaLaboralSpecification.GetPeriodoTrimestral()),
                                                                RepositoryFactory.GetSingleMatching(EmpresaLaboralSpecification.GetFormatoPresentacionIrpfTelematico()),
                                                                RepositoryFactory.GetSingleMatching(EmpresaLaboralSpecification.GetAgenciaTributariaPresentacionIrpfEstatal()),
                                                                RepositoryFactory.GetSingleMatching(EmpresaLaboralSpecification.GetEspanya()),
                                                                RepositoryFactory.GetSingleMatching(ConceptosPagasGarantiasSpecification.GetConceptosPagasGarantiasByCodigo(2)));
            return empresaLaboral;
        }

        private Centro CreateMainCentro(Empresa empresa, Dictionary<string, DataTable> dictionary, EmpresaLaboral empresaLaboral, IList<ConvenioMaestro> convenios)
        {
            // Row 0 of the company's table is the main centre, the same row InsertEmpresas used
            // for the company data.
            DataRow mainCentro = dictionary[empresa.Codigo].Rows[0];
            Centro centro = CreateCentro(empresa, dictionary, mainCentro, empresaLaboral, convenios);
            // The name CreateCentro assigned is replaced with a fixed label.
            centro.Nombre = "Centro Principal";
            return centro;
        }
    }
}
