/*
 * Reorders the rows behind the worker grid when a column header sort is requested. A DevExpress
 * sort direction and a column field name come in. The field name is matched against a hand-kept
 * list of TrabajadorListDto property names, and the rows are sorted with LINQ on that one
 * property. The result is written back to the class's TrabajadoresFiltrados property. Every branch
 * follows the same read, sort, copy and assign pattern, so a new grid column only needs one more
 * case written the same way.
 */
using DevExpress.Xpf.Grid;
using Ralrolio.Core.Presentation.BaseViewModel.List;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using System.Linq;
using Ralrolio.Core.Presentation;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Trabajadores;
using Caliburn.Micro;
using Ralrolio.Core.Presentation.Messages;
using Ralrolio.Core.Presentation.Restricters;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Presentation.Messages.Operations;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using DevExpress.Xpf.LayoutControl;
using DevExpress.Xpf.Printing;
using DevExpress.Utils;
using DevExpress.Data;
using Ralrolio.Core.Application;
using System.Collections.ObjectModel;
using Ralrolio.Core.Application.Dto;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Trabajadores
{
    /// <summary>
    /// ViewModel para lista de Trabajadores
    /// </summary>
    public partial class ListTrabajadorViewModel : BaseListMasterDetailViewModel<TrabajadorDto, TrabajadorListDto, EditTrabajadorViewModel>, IListTrabajadorViewModel
    {
        #region "Metodos Privados"

        /// <summary>
        /// Sorts the filtered worker list by the grid column named in nombreColumna. A new
        /// ObservableCollection is built and assigned on every call rather than sorting in place,
        /// so any code still holding the previous collection instance keeps the old order. Only
        /// TrabajadoresFiltrados is reordered; nothing else in this method reads or changes the
        /// unfiltered data.
        /// </summary>
        private void OrdenarTrabajadoresPorColunmna(ColumnSortOrder orden, string nombreColumna)
        {
            // A null or empty list is left untouched, and no new collection is assigned. This
            // means the property setter only runs when there is at least one worker to reorder.
            if (TrabajadoresFiltrados != null && TrabajadoresFiltrados.Count > 0)
            {
                // The case labels must match the grid column field names exactly, because C#
                // string switch matching is case-sensitive and ordinal. A renamed or mistyped
                // column falls through to the default branch and silently sorts by
                // CodigoTrabajador. Every branch sorts descending for any value of orden other
                // than ColumnSortOrder.Ascending, including ColumnSortOrder.None.
                switch (nombreColumna)
                {
                    // The Count check also passes for a single worker. That branch, like every
                    // other, then rebuilds and assigns a one-element collection whose order cannot
                    // change.
                    case "CodigoTrabajador":
                        // The OrderBy source is the current collection, and the
                        // ObservableCollection constructor enumerates it fully before the
                        // assignment, so the query never reads the instance it replaces. OrderBy
                        // and OrderByDescending are stable: workers with equal keys keep their
                        // current relative order. For example, sorting by Apellido after sorting
                        // by Nombre leaves workers with the same Apellido still ordered by Nombre.
                        TrabajadoresFiltrados = new ObservableCollection<TrabajadorListDto>(orden == ColumnSortOrder.Ascending ? TrabajadoresFiltrados.OrderBy(x => x.CodigoTrabajador) : TrabajadoresFiltrados.OrderByDescending(x => x.CodigoTrabajador));
                        // C# forbids falling through from a case section that contains statements.
                        // Every break is therefore required, and deleting one is a compile error
                        // rather than a silent run into the next column's sort.
                        break;
                    // The grid column is NumeroFichaStr, but the sort key is the NumeroFicha
                    // property. The resulting order therefore follows the values of NumeroFicha
                    // rather than the text shown in that column.
                    case "NumeroFichaStr":
                        // Only the side of the conditional operator chosen by orden is evaluated,
                        // so exactly one query is built. For example, with orden Ascending and
                        // NumeroFicha values 30, 10, 20, the rows become 10, 20, 30. Any other
                        // orden gives 30, 20, 10.
                        TrabajadoresFiltrados = new ObservableCollection<TrabajadorListDto>(orden == ColumnSortOrder.Ascending ? TrabajadoresFiltrados.OrderBy(x => x.NumeroFicha) : TrabajadoresFiltrados.OrderByDescending(x => x.NumeroFicha));
                        break;
                    // Labels are compared against the whole string. "Nombre" therefore never
                    // catches "NombreCompleto", "NombreEmpresa", "NombrePadre" or "NombreMadre",
                    // and each of those has its own case.
                    case "Nombre":
                        // String keys are compared with the default comparer, which is
                        // culture-sensitive, so the order follows the current culture's collation
                        // rather than raw character codes. Null strings sort first in ascending
                        // order and last in descending order.
                        TrabajadoresFiltrados = new ObservableCollection<TrabajadorListDto>(orden == ColumnSortOrder.Ascending ? TrabajadoresFiltrados.OrderBy(x => x.Nombre) : TrabajadoresFiltrados.OrderByDescending(x => x.Nombre));
                        break;
                    // Ties keep their current order in both directions, so descending is not the
                    // mirror of ascending. Take workers A, B and C with Apellido keys M, K and M.
                    // Ascending gives B, A, C. Descending on that result then gives A, C, B, not
                    // the reversed C, A, B. Sorting the same column twice therefore does not
                    // simply flip the rows.
                    case "Apellido":
                        TrabajadoresFiltrados = new ObservableCollection<TrabajadorListDto>(orden == ColumnSortOrder.Ascending ? TrabajadoresFiltrados.OrderBy(x => x.Apellido) : TrabajadoresFiltrados.OrderByDescending(x => x.Apellido));
                        break;
                    // Each call applies exactly one key and never a ThenBy. Rows sharing a
                    // SegundoApellido are not further ordered by Apellido or Nombre.
                    case "SegundoApellido":
                        TrabajadoresFiltrados = new ObservableCollection<TrabajadorListDto>(orden == ColumnSortOrder.Ascending ? TrabajadoresFiltrados.OrderBy(x => x.SegundoApellido) : TrabajadoresFiltrados.OrderByDescending(x => x.SegundoApellido));
                        break;
                    // If the NAF property is renamed, the compiler forces the lambda to change,
                    // but it does not touch this label. The label has to follow the grid column's
                    // field name, which is a separate string.
                    case "NAF":
                        TrabajadoresFiltrados = new ObservableCollection<TrabajadorListDto>(orden == ColumnSortOrder.Ascending ? TrabajadoresFiltrados.OrderBy(x => x.NAF) : TrabajadoresFiltrados.OrderByDescending(x => x.NAF));
                        break;
                    // The new collection always has the same count as the old one. Workers with
                    // duplicate NifCif values are kept side by side, never merged or dropped.
                    case "NifCif":
                        TrabajadoresFiltrados = new ObservableCollection<TrabajadorListDto>(orden == ColumnSortOrder.Ascending ? TrabajadoresFiltrados.OrderBy(x => x.NifCif) : TrabajadoresFiltrados.OrderByDescending(x => x.NifCif));
                        break;
                    case "FechaAlta":
                        // For date and other nullable keys, null values come first in ascending
                        // order and last in descending order. For example, workers with no
                        // FechaBaja appear at the top of an ascending sort.
                        TrabajadoresFiltrados = new ObservableCollection<TrabajadorListDto>(orden == ColumnSortOrder.Ascending ? TrabajadoresFiltrados.OrderBy(x => x.FechaAlta) : TrabajadoresFiltrados.OrderByDescending(x => x.FechaAlta));
                        break;
                    case "FechaBaja":
                        TrabajadoresFiltrados = new ObservableCollection<TrabajadorListDto>(orden == ColumnSortOrder.Ascending ? TrabajadoresFiltrados.OrderBy(x => x.FechaBaja) : TrabajadoresFiltrados.OrderByDescending(x => x.FechaBaja));
                        break;
                    case "FechaVencimiento":
                        TrabajadoresFiltrados = new ObservableCollection<TrabajadorListDto>(orden == ColumnSortOrder.Ascending ? TrabajadoresFiltrados.OrderBy(x => x.FechaVencimiento) : TrabajadoresFiltrados.OrderByDescending(x => x.FechaVencimiento));
                        break;
                    case "FechaAntiguedad":
                        TrabajadoresFiltrados = new ObservableCollection<TrabajadorListDto>(orden == ColumnSortOrder.Ascending ? TrabajadoresFiltrados.OrderBy(x => x.FechaAntiguedad) : TrabajadoresFiltrados.OrderByDescending(x => x.FechaAntiguedad));
                        break;
                    // The comparer is Comparer<TKey>.Default for the key's static type. Changing
                    // the type of Contrato therefore changes how this column sorts without any
                    // edit here, as long as the new type is comparable.
                    case "Contrato":
                        TrabajadoresFiltrados = new ObservableCollection<TrabajadorListDto>(orden == ColumnSortOrder.Ascending ? TrabajadoresFiltrados.OrderBy(x => x.Contrato) : TrabajadoresFiltrados.OrderByDescending(x => x.Contrato));
                        break;
                    case "FechaInicioContrato":
                        TrabajadoresFiltrados = new ObservableCollection<TrabajadorListDto>(orden == ColumnSortOrder.Ascending ? TrabajadoresFiltrados.OrderBy(x => x.FechaInicioContrato) : TrabajadoresFiltrados.OrderByDescending(x => x.FechaInicioContrato));
                        break;
                    // After this sort, all workers sharing a CentroTrabajo form one contiguous run
                    // of rows. The same holds for the key of every other case in the switch.
                    case "CentroTrabajo":
                        TrabajadoresFiltrados = new ObservableCollection<TrabajadorListDto>(orden == ColumnSortOrder.Ascending ? TrabajadoresFiltrados.OrderBy(x => x.CentroTrabajo) : TrabajadoresFiltrados.OrderByDescending(x => x.CentroTrabajo));
                        break;
                    // ColumnSortOrder.Descending and ColumnSortOrder.None both take the
                    // OrderByDescending side. With Tarifa values 10, 30 and 20, either one gives
                    // 30, 20, 10.
                    case "Tarifa":
                        TrabajadoresFiltrados = new ObservableCollection<TrabajadorListDto>(orden == ColumnSortOrder.Ascending ? TrabajadoresFiltrados.OrderBy(x => x.Tarifa) : TrabajadoresFiltrados.OrderByDescending(x => x.Tarifa));
                        break;
                    case "DescripcionConvenioColectivo":
                        TrabajadoresFiltrados = new ObservableCollection<TrabajadorListDto>(orden == ColumnSortOrder.Ascending ? TrabajadoresFiltrados.OrderBy(x => x.DescripcionConvenioColectivo) : TrabajadoresFiltrados.OrderByDescending(x => x.DescripcionConvenioColectivo));
                        break;
                    case "CategoriaConvenio":
                        TrabajadoresFiltrados = new ObservableCollection<TrabajadorListDto>(orden == ColumnSortOrder.Ascending ? TrabajadoresFiltrados.OrderBy(x => x.CategoriaConvenio) : TrabajadoresFiltrados.OrderByDescending(x => x.CategoriaConvenio));
                        break;
                    // Each call costs one O(n log n) sort plus a full copy of the n rows into a
                    // new collection. For example, a list of 5,000 workers is copied in full even
                    // if it is already in the requested order.
                    case "PuestoTrabajo":
                        TrabajadoresFiltrados = new ObservableCollection<TrabajadorListDto>(orden == ColumnSortOrder.Ascending ? TrabajadoresFiltrados.OrderBy(x => x.PuestoTrabajo) : TrabajadoresFiltrados.OrderByDescending(x => x.PuestoTrabajo));
                        break;
                    case "PuestoTrabajoValor":
                        TrabajadoresFiltrados = new ObservableCollection<TrabajadorListDto>(orden == ColumnSortOrder.Ascending ? TrabajadoresFiltrados.OrderBy(x => x.PuestoTrabajoValor) : TrabajadoresFiltrados.OrderByDescending(x => x.PuestoTrabajoValor));
                        break;
                    case "ClavePercepcionIrpf":
                        TrabajadoresFiltrados = new ObservableCollection<TrabajadorListDto>(orden == ColumnSortOrder.Ascending ? TrabajadoresFiltrados.OrderBy(x => x.ClavePercepcionIrpf) : TrabajadoresFiltrados.OrderByDescending(x => x.ClavePercepcionIrpf));
                        break;
                    // The Bonificacion columns are separate keys, each sorted on its own. Sorting
                    // by Bonificacion does not consult BonificacionImporte, TipoBonificacion or
                    // any of the Bonificacion dates.
                    case "Bonificacion":
                        TrabajadoresFiltrados = new ObservableCollection<TrabajadorListDto>(orden == ColumnSortOrder.Ascending ? TrabajadoresFiltrados.OrderBy(x => x.Bonificacion) : TrabajadoresFiltrados.OrderByDescending(x => x.Bonificacion));
                        break;
                    case "BonificacionImporte":
                        TrabajadoresFiltrados = new ObservableCollection<TrabajadorListDto>(orden == ColumnSortOrder.Ascending ? TrabajadoresFiltrados.OrderBy(x => x.BonificacionImporte) : TrabajadoresFiltrados.OrderByDescending(x => x.BonificacionImporte));
                        break;
                    case "BonificacionFechaConcesion":
                        TrabajadoresFiltrados = new ObservableCollection<TrabajadorListDto>(orden == ColumnSortOrder.Ascending ? TrabajadoresFiltrados.OrderBy(x => x.BonificacionFechaConcesion) : TrabajadoresFiltrados.OrderByDescending(x => x.BonificacionFechaConcesion));
                        break;
                    case "BonificacionFechaVencimiento":
                        TrabajadoresFiltrados = new ObservableCollection<TrabajadorListDto>(orden == ColumnSortOrder.Ascending ? TrabajadoresFiltrados.OrderBy(x => x.BonificacionFechaVencimiento) : TrabajadoresFiltrados.OrderByDescending(x => x.BonificacionFechaVencimiento));
                        break;
                    case "BonificacionFechaInicioSuspension":
                        TrabajadoresFiltrados = new ObservableCollection<TrabajadorListDto>(orden == ColumnSortOrder.Ascending ? TrabajadoresFiltrados.OrderBy(x => x.BonificacionFechaInicioSuspension) : TrabajadoresFiltrados.OrderByDescending(x => x.BonificacionFechaInicioSuspension));
                        break;
                    case "BonificacionFechaFinSuspension":
                        TrabajadoresFiltrados = new ObservableCollection<TrabajadorListDto>(orden == ColumnSortOrder.Ascending ? TrabajadoresFiltrados.OrderBy(x => x.BonificacionFechaFinSuspension) : TrabajadoresFiltrados.OrderByDescending(x => x.BonificacionFechaFinSuspension));
                        break;
                    case "TipoBonificacion":
                        TrabajadoresFiltrados = new ObservableCollection<TrabajadorListDto>(orden == ColumnSortOrder.Ascending ? TrabajadoresFiltrados.OrderBy(x => x.TipoBonificacion) : TrabajadoresFiltrados.OrderByDescending(x => x.TipoBonificacion));
                        break;
                    case "Departamento":
                        TrabajadoresFiltrados = new ObservableCollection<TrabajadorListDto>(orden == ColumnSortOrder.Ascending ? TrabajadoresFiltrados.OrderBy(x => x.Departamento) : TrabajadoresFiltrados.OrderByDescending(x => x.Departamento));
                        break;
                    // If FechaNacimiento holds a date, an ascending sort puts the earliest birth
                    // date first, which means the oldest workers come first.
                    case "FechaNacimiento":
                        TrabajadoresFiltrados = new ObservableCollection<TrabajadorListDto>(orden == ColumnSortOrder.Ascending ? TrabajadoresFiltrados.OrderBy(x => x.FechaNacimiento) : TrabajadoresFiltrados.OrderByDescending(x => x.FechaNacimiento));
                        break;
                    case "Matricula":
                        TrabajadoresFiltrados = new ObservableCollection<TrabajadorListDto>(orden == ColumnSortOrder.Ascending ? TrabajadoresFiltrados.OrderBy(x => x.Matricula) : TrabajadoresFiltrados.OrderByDescending(x => x.Matricula));
                        break;
                    case "CodigoOcupacion":
                        TrabajadoresFiltrados = new ObservableCollection<TrabajadorListDto>(orden == ColumnSortOrder.Ascending ? TrabajadoresFiltrados.OrderBy(x => x.CodigoOcupacion) : TrabajadoresFiltrados.OrderByDescending(x => x.CodigoOcupacion));
                        break;
                    // If Email is a string, the culture-sensitive comparison ranks case
                    // differences below letter differences. Addresses that differ only in
                    // capitalisation therefore land next to each other, instead of all capitals
                    // coming before all lower-case letters as in ordinal order.
                    case "Email":
                        TrabajadoresFiltrados = new ObservableCollection<TrabajadorListDto>(orden == ColumnSortOrder.Ascending ? TrabajadoresFiltrados.OrderBy(x => x.Email) : TrabajadoresFiltrados.OrderByDescending(x => x.Email));
                        break;
                    // If Movil or Telefono hold digits as text, they are compared character by
                    // character, not by numeric value. For example, "91" sorts after "123" in
                    // ascending order because '9' follows '1'.
                    case "Movil":
                        TrabajadoresFiltrados = new ObservableCollection<TrabajadorListDto>(orden == ColumnSortOrder.Ascending ? TrabajadoresFiltrados.OrderBy(x => x.Movil) : TrabajadoresFiltrados.OrderByDescending(x => x.Movil));
                        break;
                    case "CodigoIban":
                        TrabajadoresFiltrados = new ObservableCollection<TrabajadorListDto>(orden == ColumnSortOrder.Ascending ? TrabajadoresFiltrados.OrderBy(x => x.CodigoIban) : TrabajadoresFiltrados.OrderByDescending(x => x.CodigoIban));
                        break;
                    case "Telefono":
                        TrabajadoresFiltrados = new ObservableCollection<TrabajadorListDto>(orden == ColumnSortOrder.Ascending ? TrabajadoresFiltrados.OrderBy(x => x.Telefono) : TrabajadoresFiltrados.OrderByDescending(x => x.Telefono));
                        break;
                    case "DireccionCompuesta":
                        TrabajadoresFiltrados = new ObservableCollection<TrabajadorListDto>(orden == ColumnSortOrder.Ascending ? TrabajadoresFiltrados.OrderBy(x => x.DireccionCompuesta) : TrabajadoresFiltrados.OrderByDescending(x => x.DireccionCompuesta));
                        break;
                    case "Poblacion":
                        TrabajadoresFiltrados = new ObservableCollection<TrabajadorListDto>(orden == ColumnSortOrder.Ascending ? TrabajadoresFiltrados.OrderBy(x => x.Poblacion) : TrabajadoresFiltrados.OrderByDescending(x => x.Poblacion));
                        break;
                    case "CodigoPostal":
                        TrabajadoresFiltrados = new ObservableCollection<TrabajadorListDto>(orden == ColumnSortOrder.Ascending ? TrabajadoresFiltrados.OrderBy(x => x.CodigoPostal) : TrabajadoresFiltrados.OrderByDescending(x => x.CodigoPostal));
                        break;
                    case "CausaBajaCendar":
                        TrabajadoresFiltrados = new ObservableCollection<TrabajadorListDto>(orden == ColumnSortOrder.Ascending ? TrabajadoresFiltrados.OrderBy(x => x.CausaBajaCendar) : TrabajadoresFiltrados.OrderByDescending(x => x.CausaBajaCendar));
                        break;
                    case "CausaBajaCertificadoEmpresa":
                        TrabajadoresFiltrados = new ObservableCollection<TrabajadorListDto>(orden == ColumnSortOrder.Ascending ? TrabajadoresFiltrados.OrderBy(x => x.CausaBajaCertificadoEmpresa) : TrabajadoresFiltrados.OrderByDescending(x => x.CausaBajaCertificadoEmpresa));
                        break;
                    // Sorting on any one of the company columns (CIFEmpresa, NombreEmpresa,
                    // CCCEmpresa, CodigoEmpresa) makes workers with an equal value adjacent. The
                    // company's other columns play no part in that order.
                    case "CIFEmpresa":
                        TrabajadoresFiltrados = new ObservableCollection<TrabajadorListDto>(orden == ColumnSortOrder.Ascending ? TrabajadoresFiltrados.OrderBy(x => x.CIFEmpresa) : TrabajadoresFiltrados.OrderByDescending(x => x.CIFEmpresa));
                        break;
                    case "NombreEmpresa":
                        TrabajadoresFiltrados = new ObservableCollection<TrabajadorListDto>(orden == ColumnSortOrder.Ascending ? TrabajadoresFiltrados.OrderBy(x => x.NombreEmpresa) : TrabajadoresFiltrados.OrderByDescending(x => x.NombreEmpresa));
                        break;
                    case "CCCEmpresa":
                        TrabajadoresFiltrados = new ObservableCollection<TrabajadorListDto>(orden == ColumnSortOrder.Ascending ? TrabajadoresFiltrados.OrderBy(x => x.CCCEmpresa) : TrabajadoresFiltrados.OrderByDescending(x => x.CCCEmpresa));
                        break;
                    case "CoeficienteTiempoParcial":
                        TrabajadoresFiltrados = new ObservableCollection<TrabajadorListDto>(orden == ColumnSortOrder.Ascending ? TrabajadoresFiltrados.OrderBy(x => x.CoeficienteTiempoParcial) : TrabajadoresFiltrados.OrderByDescending(x => x.CoeficienteTiempoParcial));
                        break;
                    case "CodigoEmpresa":
                        TrabajadoresFiltrados = new ObservableCollection<TrabajadorListDto>(orden == ColumnSortOrder.Ascending ? TrabajadoresFiltrados.OrderBy(x => x.CodigoEmpresa) : TrabajadoresFiltrados.OrderByDescending(x => x.CodigoEmpresa));
                        break;
                    case "CNO":
                        TrabajadoresFiltrados = new ObservableCollection<TrabajadorListDto>(orden == ColumnSortOrder.Ascending ? TrabajadoresFiltrados.OrderBy(x => x.CNO) : TrabajadoresFiltrados.OrderByDescending(x => x.CNO));
                        break;
                    case "NivelFormativo":
                        TrabajadoresFiltrados = new ObservableCollection<TrabajadorListDto>(orden == ColumnSortOrder.Ascending ? TrabajadoresFiltrados.OrderBy(x => x.NivelFormativo) : TrabajadoresFiltrados.OrderByDescending(x => x.NivelFormativo));
                        break;
                    // The Porcentaje columns sort on the stored property value, not on the text
                    // the grid displays. If the values are numeric, 5, 12.5 and 100 stay in that
                    // ascending order, even though as text they would sort "100", "12.5", "5".
                    case "PorcentajeReduccionSalarios":
                        TrabajadoresFiltrados = new ObservableCollection<TrabajadorListDto>(orden == ColumnSortOrder.Ascending ? TrabajadoresFiltrados.OrderBy(x => x.PorcentajeReduccionSalarios) : TrabajadoresFiltrados.OrderByDescending(x => x.PorcentajeReduccionSalarios));
                        break;
                    case "Nacionalidad":
                        TrabajadoresFiltrados = new ObservableCollection<TrabajadorListDto>(orden == ColumnSortOrder.Ascending ? TrabajadoresFiltrados.OrderBy(x => x.Nacionalidad) : TrabajadoresFiltrados.OrderByDescending(x => x.Nacionalidad));
                        break;
                    case "PorcentajeMinimoIRPF":
                        TrabajadoresFiltrados = new ObservableCollection<TrabajadorListDto>(orden == ColumnSortOrder.Ascending ? TrabajadoresFiltrados.OrderBy(x => x.PorcentajeMinimoIRPF) : TrabajadoresFiltrados.OrderByDescending(x => x.PorcentajeMinimoIRPF));
                        break;
                    case "PorcentajeAplicadoIRPF":
                        TrabajadoresFiltrados = new ObservableCollection<TrabajadorListDto>(orden == ColumnSortOrder.Ascending ? TrabajadoresFiltrados.OrderBy(x => x.PorcentajeAplicadoIRPF) : TrabajadoresFiltrados.OrderByDescending(x => x.PorcentajeAplicadoIRPF));
                        break;
                    case "Sexo":
                        TrabajadoresFiltrados = new ObservableCollection<TrabajadorListDto>(orden == ColumnSortOrder.Ascending ? TrabajadoresFiltrados.OrderBy(x => x.Sexo) : TrabajadoresFiltrados.OrderByDescending(x => x.Sexo));
                        break;
                    case "PorcentajeMinusvalia":
                        TrabajadoresFiltrados = new ObservableCollection<TrabajadorListDto>(orden == ColumnSortOrder.Ascending ? TrabajadoresFiltrados.OrderBy(x => x.PorcentajeMinusvalia) : TrabajadoresFiltrados.OrderByDescending(x => x.PorcentajeMinusvalia));
                        break;
                    case "MotivoCambioFicha":
                        TrabajadoresFiltrados = new ObservableCollection<TrabajadorListDto>(orden == ColumnSortOrder.Ascending ? TrabajadoresFiltrados.OrderBy(x => x.MotivoCambioFicha) : TrabajadoresFiltrados.OrderByDescending(x => x.MotivoCambioFicha));
                        break;
                    case "FechaCaducidadNIF":
                        TrabajadoresFiltrados = new ObservableCollection<TrabajadorListDto>(orden == ColumnSortOrder.Ascending ? TrabajadoresFiltrados.OrderBy(x => x.FechaCaducidadNIF) : TrabajadoresFiltrados.OrderByDescending(x => x.FechaCaducidadNIF));
                        break;
                    case "NumeroTarjeta":
                        TrabajadoresFiltrados = new ObservableCollection<TrabajadorListDto>(orden == ColumnSortOrder.Ascending ? TrabajadoresFiltrados.OrderBy(x => x.NumeroTarjeta) : TrabajadoresFiltrados.OrderByDescending(x => x.NumeroTarjeta));
                        break;
                    case "TokenTarjeta":
                        TrabajadoresFiltrados = new ObservableCollection<TrabajadorListDto>(orden == ColumnSortOrder.Ascending ? TrabajadoresFiltrados.OrderBy(x => x.TokenTarjeta) : TrabajadoresFiltrados.OrderByDescending(x => x.TokenTarjeta));
                        break;
                    case "Pasaporte":
                        TrabajadoresFiltrados = new ObservableCollection<TrabajadorListDto>(orden == ColumnSortOrder.Ascending ? TrabajadoresFiltrados.OrderBy(x => x.Pasaporte) : TrabajadoresFiltrados.OrderByDescending(x => x.Pasaporte));
                        break;
                    case "CIN":
                        TrabajadoresFiltrados = new ObservableCollection<TrabajadorListDto>(orden == ColumnSortOrder.Ascending ? TrabajadoresFiltrados.OrderBy(x => x.CIN) : TrabajadoresFiltrados.OrderByDescending(x => x.CIN));
                        break;
                    case "TarjetaSanitaria":
                        TrabajadoresFiltrados = new ObservableCollection<TrabajadorListDto>(orden == ColumnSortOrder.Ascending ? TrabajadoresFiltrados.OrderBy(x => x.TarjetaSanitaria) : TrabajadoresFiltrados.OrderByDescending(x => x.TarjetaSanitaria));
                        break;
                    case "Valoracion":
                        TrabajadoresFiltrados = new ObservableCollection<TrabajadorListDto>(orden == ColumnSortOrder.Ascending ? TrabajadoresFiltrados.OrderBy(x => x.Valoracion) : TrabajadoresFiltrados.OrderByDescending(x => x.Valoracion));
                        break;
                    case "AgenciaColocacion":
                        TrabajadoresFiltrados = new ObservableCollection<TrabajadorListDto>(orden == ColumnSortOrder.Ascending ? TrabajadoresFiltrados.OrderBy(x => x.AgenciaColocacion) : TrabajadoresFiltrados.OrderByDescending(x => x.AgenciaColocacion));
                        break;
                    case "BusVenida":
                        TrabajadoresFiltrados = new ObservableCollection<TrabajadorListDto>(orden == ColumnSortOrder.Ascending ? TrabajadoresFiltrados.OrderBy(x => x.BusVenida) : TrabajadoresFiltrados.OrderByDescending(x => x.BusVenida));
                        break;
                    case "BusVuelta":
                        TrabajadoresFiltrados = new ObservableCollection<TrabajadorListDto>(orden == ColumnSortOrder.Ascending ? TrabajadoresFiltrados.OrderBy(x => x.BusVuelta) : TrabajadoresFiltrados.OrderByDescending(x => x.BusVuelta));
                        break;
                    // With the default string comparer, null sorts before the empty string, and
                    // the empty string sorts before any non-empty text in ascending order.
                    // Descending reverses both.
                    case "Observaciones":
                        TrabajadoresFiltrados = new ObservableCollection<TrabajadorListDto>(orden == ColumnSortOrder.Ascending ? TrabajadoresFiltrados.OrderBy(x => x.Observaciones) : TrabajadoresFiltrados.OrderByDescending(x => x.Observaciones));
                        break;
                    case "TipoDocumento":
                        TrabajadoresFiltrados = new ObservableCollection<TrabajadorListDto>(orden == ColumnSortOrder.Ascending ? TrabajadoresFiltrados.OrderBy(x => x.TipoDocumento) : TrabajadoresFiltrados.OrderByDescending(x => x.TipoDocumento));
                        break;
                    case "CodigoContable":
                        TrabajadoresFiltrados = new ObservableCollection<TrabajadorListDto>(orden == ColumnSortOrder.Ascending ? TrabajadoresFiltrados.OrderBy(x => x.CodigoContable) : TrabajadoresFiltrados.OrderByDescending(x => x.CodigoContable));
                        break;
                    case "CentroCoste":
                        TrabajadoresFiltrados = new ObservableCollection<TrabajadorListDto>(orden == ColumnSortOrder.Ascending ? TrabajadoresFiltrados.OrderBy(x => x.CentroCoste) : TrabajadoresFiltrados.OrderByDescending(x => x.CentroCoste));
                        break;
                    case "LugarNacimiento":
                        TrabajadoresFiltrados = new ObservableCollection<TrabajadorListDto>(orden == ColumnSortOrder.Ascending ? TrabajadoresFiltrados.OrderBy(x => x.LugarNacimiento) : TrabajadoresFiltrados.OrderByDescending(x => x.LugarNacimiento));
                        break;
                    case "NombrePadre":
                        TrabajadoresFiltrados = new ObservableCollection<TrabajadorListDto>(orden == ColumnSortOrder.Ascending ? TrabajadoresFiltrados.OrderBy(x => x.NombrePadre) : TrabajadoresFiltrados.OrderByDescending(x => x.NombrePadre));
                        break;
                    case "NombreMadre":
                        TrabajadoresFiltrados = new ObservableCollection<TrabajadorListDto>(orden == ColumnSortOrder.Ascending ? TrabajadoresFiltrados.OrderBy(x => x.NombreMadre) : TrabajadoresFiltrados.OrderByDescending(x => x.NombreMadre));
                        break;
                    // NombreCompleto is a key of its own and is not derived here from Nombre or
                    // Apellido. Sorting by it can give a different order than sorting by those
                    // columns.
                    case "NombreCompleto":
                        TrabajadoresFiltrados = new ObservableCollection<TrabajadorListDto>(orden == ColumnSortOrder.Ascending ? TrabajadoresFiltrados.OrderBy(x => x.NombreCompleto) : TrabajadoresFiltrados.OrderByDescending(x => x.NombreCompleto));
                        break;
                    case "SituacionFamiliar":
                        TrabajadoresFiltrados = new ObservableCollection<TrabajadorListDto>(orden == ColumnSortOrder.Ascending ? TrabajadoresFiltrados.OrderBy(x => x.SituacionFamiliar) : TrabajadoresFiltrados.OrderByDescending(x => x.SituacionFamiliar));
                        break;
                    // If Discapacidad is a bool, false sorts before true in ascending order. Any
                    // other orden puts true first.
                    case "Discapacidad":
                        TrabajadoresFiltrados = new ObservableCollection<TrabajadorListDto>(orden == ColumnSortOrder.Ascending ? TrabajadoresFiltrados.OrderBy(x => x.Discapacidad) : TrabajadoresFiltrados.OrderByDescending(x => x.Discapacidad));
                        break;
                    // Each key type must be comparable by the default comparer. If a new branch
                    // uses a property type without IComparable, OrderBy throws
                    // InvalidOperationException when the collection is enumerated here, not when
                    // the case is written.
                    case "Id":
                        TrabajadoresFiltrados = new ObservableCollection<TrabajadorListDto>(orden == ColumnSortOrder.Ascending ? TrabajadoresFiltrados.OrderBy(x => x.Id) : TrabajadoresFiltrados.OrderByDescending(x => x.Id));
                        break;
                    case "Provincia":
                        TrabajadoresFiltrados = new ObservableCollection<TrabajadorListDto>(orden == ColumnSortOrder.Ascending ? TrabajadoresFiltrados.OrderBy(x => x.Provincia) : TrabajadoresFiltrados.OrderByDescending(x => x.Provincia));
                        break;
                    // With NumHijos values 2, 0 and 1 and orden Ascending, the rows become 0, 1,
                    // 2. If the property allows null, null comes before 0.
                    case "NumHijos":
                        TrabajadoresFiltrados = new ObservableCollection<TrabajadorListDto>(orden == ColumnSortOrder.Ascending ? TrabajadoresFiltrados.OrderBy(x => x.NumHijos) : TrabajadoresFiltrados.OrderByDescending(x => x.NumHijos));
                        break;
                    // If TipoCotizacionTrabajador is an enum, the default comparer orders by its
                    // underlying numeric value, not by the member name or any text shown for it.
                    case "TipoCotizacionTrabajador":
                        TrabajadoresFiltrados = new ObservableCollection<TrabajadorListDto>(orden == ColumnSortOrder.Ascending ? TrabajadoresFiltrados.OrderBy(x => x.TipoCotizacionTrabajador) : TrabajadoresFiltrados.OrderByDescending(x => x.TipoCotizacionTrabajador));
                        break;
                    // Where a case sits does not affect matching, because each label is unique and
                    // the one equal to nombreColumna is chosen. A repeated label is a compile
                    // error, so new cases can go anywhere before default without shadowing an
                    // existing one.
                    case "FechaCaducidadTarjeta":
                        TrabajadoresFiltrados = new ObservableCollection<TrabajadorListDto>(orden == ColumnSortOrder.Ascending ? TrabajadoresFiltrados.OrderBy(x => x.FechaCaducidadTarjeta) : TrabajadoresFiltrados.OrderByDescending(x => x.FechaCaducidadTarjeta));
                        break;
                    // Any column name not listed above, including null, falls back to
                    // CodigoTrabajador in the requested direction. The result is the same as the
                    // explicit CodigoTrabajador branch, so a column is never left unsorted just
                    // because it has no case of its own.
                    default:
                        TrabajadoresFiltrados = new ObservableCollection<TrabajadorListDto>(orden == ColumnSortOrder.Ascending ? TrabajadoresFiltrados.OrderBy(x => x.CodigoTrabajador) : TrabajadoresFiltrados.OrderByDescending(x => x.CodigoTrabajador));
                        // Even the last section needs its break, because C# does not allow control
                        // to fall off the end of a switch section.
                        break;
                }

            }
        }
    }
    #endregion    
}
