/*
 * Builds parts of a payroll calculation listing from a template of columns. It sums the per-centre
 * "TOTAL CENTRO" rows into a "TOTAL EMPRESA" block for each company. It builds one worker row per
 * group of Sueldo records, where each column amount is the sum of that column's formula over the
 * group. It also sorts the worker rows of each listing by the chosen sequence type, finds the
 * lowest free template code, and lists the worker property paths a column can read. Formula
 * evaluation and the code lookup both go through the RepositoryFactory inherited from BaseService.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Ralrolio.Core.Application;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Implementation.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Enums.Listados;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Tasks = System.Threading.Tasks;
using Ralrolio.Evolution.Laboral.Domain.Business.Compiler.CompilerFormula;
using Ralrolio.Evolution.Laboral.Domain.Enums.Nominas;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Maestros
{
    public partial class PlantillaListadoDeCalculosService : BaseService<PlantillaListadoDeCalculos, PlantillaListadoDeCalculosDto>, IPlantillaListadoDeCalculosService
    {
        /// <summary>
        /// Returns a new list of centre entries grouped by company, each group followed by a
        /// company total block when it has more than one entry. Only the rows named "TOTAL CENTRO"
        /// of each incoming entry are added into that total, so those rows must already be present.
        /// </summary>
        private IList<ListadoDetalleNominaDto> AnyadirTotalEmpresa(List<ListadoDetalleNominaDto> listadoByCentros, string p, IList<TrabajadorListadoDto> trabajadores, bool incluirNomina, bool incluirPagaExtra, bool incluirFiniquito,
            bool incluirAtrasoDevengado, bool incluirAtrasoCalculado, DateTime periodoIni, DateTime periodoFin, bool imprimirTotalCentros,
            bool incluirBonusCalculado, bool incluirBonusDevengado, bool incluirLiquidacionCalculado, bool incluirLiquidacionDevengado, PlantillaListadoDeCalculosDto plantilla)
        {
            IList<ListadoDetalleNominaDto> listado = new List<ListadoDetalleNominaDto>();
            // Groups keep the order of first appearance of each Empresa_Id, so the output keeps
            // the input order of companies and centres.
            var resultadoByEmpresa = listadoByCentros.GroupBy(x => x.Empresa_Id);
            foreach (var item in resultadoByEmpresa)
            {
                // listadoEmpty becomes the company total entry: one zero concept per template
                // column in ListaCSEmpresa, and a single worker row whose concepts accumulate the
                // centre totals.
                ListadoDetalleNominaDto listadoEmpty = new ListadoDetalleNominaDto();
                ListadoDetalleNominaDto listadoTotal = new ListadoDetalleNominaDto();
                foreach (var column in plantilla.ColumnasPlantilla)
                {
                    var col = column;
                    var conceptoNomina = new ConceptoDetalleNomina(col.NombreColumna, 0, string.Empty);
                    listadoEmpty.ListaCSEmpresa.Add(conceptoNomina);
                }


                // This row is reached later as Trabajadores[0], which is safe because it is the
                // only worker added to listadoEmpty before the sums.
                ListadoTrabajadoresDetalleNominaDto trabajador = new ListadoTrabajadoresDetalleNominaDto("TOTAL EMPRESA");
                foreach (var column in plantilla.ColumnasPlantilla)
                {
                    var col = column;
                    var conceptoNomina = new ConceptoDetalleNomina(col.NombreColumna, 0, string.Empty);
                    trabajador.ListaCSTrabajador.Add(conceptoNomina);

                }
                listadoEmpty.Trabajadores.Add(trabajador);


                foreach (var detail in item.ToList())
                {
                    // Header fields are overwritten on every pass, so the total entry keeps the
                    // name and period of the last entry in the group.
                    listadoEmpty.NombreEmpresa = detail.NombreEmpresa;
                    listadoTotal.NombreEmpresa = detail.NombreEmpresa;
                    listadoEmpty.NombreCentro = "TOTAL EMPRESA";
                    listadoTotal.NombreCentro = "TOTAL EMPRESA";
                    listadoTotal.NombreCategoriaDepartamento = "TOD@S";
                    listadoEmpty.Periodo = detail.Periodo;
                    listadoTotal.Periodo = detail.Periodo;

                    // Without centre totals, each centre entry is passed on unchanged, with all
                    // its worker rows.
                    if (!imprimirTotalCentros)
                        listado.Add(detail);

                    var totalCentros = detail.Trabajadores.Where(x => x.NombreTrabajador == "TOTAL CENTRO").ToList();
                    foreach (var totalCentro in totalCentros)
                    {
                        foreach (var concepto in totalCentro.ListaCSTrabajador)
                        {
                            // A concept is added only when a total row concept has the same name;
                            // concepts whose names match no template column are dropped from the
                            // company total.
                            if (listadoEmpty.Trabajadores[0].ListaCSTrabajador.Any(x => x.NombreCS == concepto.NombreCS))
                            {
                                // Sums into the first total concept of that name. For example,
                                // totals of 100 and 250 for one column across two centres give
                                // 350.
                                listadoEmpty.Trabajadores[0].ListaCSTrabajador.Where(x => x.NombreCS == concepto.NombreCS).FirstOrDefault().Importe += concepto.Importe;
                            }
                        }
                    }

                    // This runs after the summing above, which has already read every row it needs
                    // from this entry.
                    if (imprimirTotalCentros)
                    {
                        // newList refers to the same object as detail, so the incoming entry's own
                        // Trabajadores list is replaced by only its "TOTAL CENTRO" rows.
                        var newList = detail;
                        newList.Trabajadores = newList.Trabajadores.Where(x => x.NombreTrabajador == "TOTAL CENTRO").ToList();
                        listado.Add(newList);

                    }

                }

                listadoEmpty.EliminarLineasVacias();

                // For example, a company with three centre entries yields those three followed by
                // its total block, while a single-centre company yields just its one entry.
                if (item.Count() > 1)
                {
                    listado.Add(listadoEmpty);//Si solo tiene un centro no pasa los totales de empresa
                }
            }

            return listado;
        }
        /// <summary>
        /// Builds the listing row for one group of Sueldo records. The worker is found by the
        /// Trabajador Id of the group's first Sueldo, and in ficha mode also by that Sueldo's Ficha
        /// Id.
        /// </summary>
        private ListadoTrabajadoresDetalleNominaDto CrearTrabajadorListado(IList<TrabajadorListadoDto> trabajadores, PlantillaListadoDeCalculosDto plantilla, KeyValuePair<int, List<Sueldo>> sueldosByTrabajador, TipoSecuencia1Enum tipoSecuencia, bool trabajadoresPorFichas)
        {
            TrabajadorListadoDto trabajador = null;

            int? sueldoId = null;
            string nombreTrabajador;
            if (trabajadoresPorFichas)
            {
                trabajador = trabajadores.Where(x => x.Id == sueldosByTrabajador.Value.FirstOrDefault().Trabajador.Id && x.IdFichaReferida == sueldosByTrabajador.Value.FirstOrDefault().Ficha.Id).FirstOrDefault();
                // Uses ficha number 0 when the first Sueldo or its Ficha is missing.
                var ficha = sueldosByTrabajador.Value.FirstOrDefault() != null && sueldosByTrabajador.Value.FirstOrDefault().Ficha != null ? sueldosByTrabajador.Value.FirstOrDefault().Ficha.Numero : 0;
                // Display name by sequence type: the full name alone, NIF plus "-" plus the name,
                // or otherwise code "." ficha "-" name. For example, code 12 and ficha 3 give
                // "12.3-" followed by the full name.
                nombreTrabajador = tipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_NombreTrabajador ? trabajador.NombreCompleto
                    : (tipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_NifNombreTrabajador ? trabajador.NifCif + "-" + trabajador.NombreCompleto : trabajador.CodigoTrabajador + "." + ficha + "-" + trabajador.NombreCompleto);
                // Overrides the previous choice for the code-and-NIF sequence, putting the NIF
                // between the code.ficha prefix and the name.
                nombreTrabajador = tipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_CodigoTrabajador_NifTrabajador ? trabajador.CodigoTrabajador + "." + ficha + "-" + trabajador.NifCif + "-" + trabajador.NombreCompleto : nombreTrabajador;
                sueldoId = sueldosByTrabajador.Key;

            }
            else
            {
                trabajador = trabajadores.Where(x => x.Id == sueldosByTrabajador.Value.FirstOrDefault().Trabajador.Id).FirstOrDefault();
                // Same naming as in ficha mode but without the ficha number, so code 12 gives
                // "12-" followed by the full name.
                nombreTrabajador = tipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_NombreTrabajador ? trabajador.NombreCompleto
                    : (tipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_NifNombreTrabajador ? trabajador.NifCif + "-" + trabajador.NombreCompleto : trabajador.CodigoTrabajador + "-" + trabajador.NombreCompleto);
                nombreTrabajador = tipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_CodigoTrabajador_NifTrabajador ? trabajador.CodigoTrabajador + "-" + trabajador.NifCif + "-" + trabajador.NombreCompleto : nombreTrabajador;
            }

            var trabajadorListado = new ListadoTrabajadoresDetalleNominaDto(nombreTrabajador.Safe(), trabajador.Apellido, trabajador.SegundoApellido, 0, trabajador.Id, trabajador.CodigoTrabajador, trabajador.NifCif);


            foreach (var column in plantilla.ColumnasPlantilla)
            {
                var conceptoNomina = new ConceptoDetalleNomina(column.NombreColumna, 0, string.Empty);
                // Each column's formula expression is compiled once and then run for every Sueldo
                // of the group.
                CompilerFormula formula = new CompilerFormula(column.Formula.Expresion, RepositoryFactory);

                foreach (var it in sueldosByTrabajador.Value.ToList())
                {
                    // The column amount is the sum of the formula over all the worker's Sueldo
                    // records. For example, 1200 and 300 give 1500.
                    conceptoNomina.Importe += formula.Execute(null, false, false, false, false, it);
                }

                trabajadorListado.ListaCSTrabajador.Add(conceptoNomina);

            }

            return trabajadorListado;
        }
        /// <summary>
        /// Sorts the worker rows of every listing in place by the chosen sequence type. Any type
        /// not listed below, including sorting by name, falls back to ordering by NombreTrabajador.
        /// </summary>
        private static void OrdenarListado(TipoSecuencia1Enum selectedTipoSecuencia, Dictionary<string, ListadoDetalleNominaDto> dictionaryListado)
        {
            var value = dictionaryListado.Values.Count;


            for (int i = 0; i < value; i++)
            {
                // Worker codes are compared with CustomSort rather than plain string order.
                if (selectedTipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_CodigoTrabajador)
                    dictionaryListado.Values.ToList()[i].Trabajadores = dictionaryListado.Values.ToList()[i].Trabajadores.ToList().OrderBy(x => x.CodigoTrabajador, new CustomSort()).ToList();
                else if (selectedTipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_NifNombreTrabajador)
                    dictionaryListado.Values.ToList()[i].Trabajadores = dictionaryListado.Values.ToList()[i].Trabajadores.ToList().OrderBy(x => x.NifCif).ToList();
                else if (selectedTipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_CodigoTrabajador_NifTrabajador)
                    dictionaryListado.Values.ToList()[i].Trabajadores = dictionaryListado.Values.ToList()[i].Trabajadores.ToList().OrderBy(x => x.CodigoTrabajador, new CustomSort()).ThenBy(y => y.NifCif).ToList();
                else if(selectedTipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_Apellidos)
                    dictionaryListado.Values.ToList()[i].Trabajadores = dictionaryListado.Values.ToList()[i].Trabajadores.ToList().OrderBy(x => x.Apellido).ThenBy(x => x.SegundoApellido).ThenBy(x => x.NombreTrabajador).ToList();
                else
                    dictionaryListado.Values.ToList()[i].Trabajadores = dictionaryListado.Values.ToList()[i].Trabajadores.ToList().OrderBy(x => x.NombreTrabajador).ToList();
            }
        }
        /// <summary>
        /// Returns the lowest code from 1 to 9998 that no stored template uses. For example, codes
        /// {1, 2, 4} give 3. With no templates it returns 1, and if every code in that range is
        /// taken it also returns 1.
        /// </summary>
        public int NextCodigoPlantillaFactible()
        {
            var listCodigos = RepositoryFactory.GetAll<PlantillaListadoDeCalculos>().Select(x => x.Codigo).ToList();
            int result = 1;


            if (listCodigos != null && listCodigos.Count > 0)
            {
                for (int i = 1; i < 9999; i++)
                {
                    if (!listCodigos.Any(x => x == i))
                    {
                        return i;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// The paths a template column can read from the worker (ColumnaPlantilla.PropertyPath): its
        /// plain properties and, one level down, those of the entities and collections it holds.
        /// </summary>
        public IList<string> GetPropertyPathsTrabajador()
        {
            var result = new List<string>();
            // A depth of 1 expands entity properties exactly one level, so paths have at most one
            // dot.
            AddPropertyPaths(typeof(Trabajador), string.Empty, 1, result);
            return result;
        }

        /// <summary>
        /// Appends prefix plus name for each leaf property of the type. Entity-typed properties are
        /// recursed into while depth remains, and anything else is skipped.
        /// </summary>
        private static void AddPropertyPaths(Type type, string prefix, int depth, IList<string> result)
        {
            // Indexers are excluded, since they cannot be read without arguments.
            foreach (var property in type.GetProperties().Where(p => p.CanRead && p.GetIndexParameters().Length == 0))
            {
                var propertyType = property.PropertyType;
                // A collection, but not a string, is treated as its first generic argument. For
                // example, a List<T> of entities named L yields L.P paths for T's leaf properties.
                // A non-generic collection becomes object and is skipped.
                if (propertyType != typeof(string) && typeof(System.Collections.IEnumerable).IsAssignableFrom(propertyType))
                    propertyType = propertyType.IsGenericType ? propertyType.GetGenericArguments()[0] : typeof(object);
                // Unwraps Nullable<T>, so an int? or a DateTime? counts as a leaf like int or
                // DateTime.
                var valueType = Nullable.GetUnderlyingType(propertyType) ?? propertyType;
                // At depth 0, entity-typed properties match neither branch and are left out
                // entirely.
                if (valueType.IsPrimitive || valueType.IsEnum || valueType == typeof(string) || valueType == typeof(decimal) || valueType == typeof(DateTime))
                    result.Add(prefix + property.Name);
                else if (depth > 0 && typeof(Ralrolio.Core.Domain.Entities.Entity).IsAssignableFrom(valueType))
                    AddPropertyPaths(valueType, prefix + property.Name + ".", depth - 1, result);
            }
        }
    }
}
