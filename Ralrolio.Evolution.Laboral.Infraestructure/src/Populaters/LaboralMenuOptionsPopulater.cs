/*
 * Builds the labour module's branch of the application menu as linked MenuOption objects and adds
 * it to a list that other populaters also fill. AddMenuOptions puts the module root and its ten
 * first-level submenus straight into the caller's list. It then runs four level methods in a fixed
 * order, each taking the list by ref. Each level finds its parent nodes in the current list with
 * Single, by Name or by Action, copies the list, appends children whose Father is one of those
 * parents, and assigns the copy back. A few options depend on ConfigManager settings, and two
 * levels share the JaltaTo() check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Unity;
using Ralrolio.Core.Domain.Entities.MenuOption;
using Ralrolio.Core.Infraestructure.CrossCutting.Configuration;
using Ralrolio.Core.Infraestructure.Data.Populaters;
using Ralrolio.Evolution.Laboral.Application;

namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Populaters
{
    /// <summary>
    /// Contributes the labour module's branch to the shared menu list. Each option points to its
    /// parent through Father, and Weight orders it among its siblings. Options with Type Menu are
    /// containers. The rest are leaves that open the screen named in Action, gated by
    /// AccesoPermission and, when set, CrudPermission.
    /// </summary>
    public class LaboralMenuOptionsPopulater : IMenuOptionsPopulater
    {
        /// <summary>
        /// The list is passed by ref because the level methods replace it with a new, larger list.
        /// The caller ends up with that new list, not the one it passed in. Options already in the
        /// list, such as other modules' options, are copied over unchanged.
        /// </summary>
        public void AddMenuOptions(ref IList<MenuOption> menuOptions)
        {
            // Module root: its Weight of 0 places it among the other modules' roots. It is added
            // before its children so they can take it as Father.
            var laboral = new MenuOption
            {
                Name = Resources.Common.Laboral,
                ImagePath = "pack://application:,,,/Ralrolio.Evolution.Presentation;Component/Images/ico_carpeta_1.png",
                Type = TypeMenuOption.Module,
                Weight = 0
            };

            // Add works on the list object the caller passed in, before any level replaces the
            // variable. That object keeps the root and the ten first-level submenus even after
            // menuOptions is pointed at a copy. The deeper levels exist only in the copies, so any
            // code still holding the original reference sees just those first two levels. A null
            // list makes this call throw NullReferenceException. A fixed-size IList such as an
            // array throws NotSupportedException here.
            menuOptions.Add(laboral);

            // This one step adds to the list in place. The later steps each build and assign a new
            // list.
            FillMenuOptionsLaboralChildren(menuOptions, laboral);

            // The order of these calls is required. Each level finds its parents by name with
            // Single in the list built by the level before, so running a level early makes Single
            // throw.
            FillMenuOptionsLaboralSecondLevel(ref menuOptions);
            // The third level needs second-level names such as Empresas, NominasFiniquitos,
            // ModelosTipo, TablasVarias and the eight video submenus, and only the previous call
            // creates them. It also searches again for ConveniosCategorias. When JaltaTo() is true
            // it searches for the DocumentacionAdicional node too, so the second level's
            // conditional block must already have produced that node under the same setting.
            FillMenuOptionsLaboralThirdLevel(ref menuOptions);
            // The fourth level searches for CotizacionesSiltra, AFI, FDI, FIE, CRA,
            // ComplementariasBases, ContratosTrabajoMenu, CertificadosEmpresaMenu,
            // MenuAportacionPlanPension and ImpresosTrabajadores, which only the third level
            // creates. Called any earlier, it would stop at its first lookup, CotizacionesSiltra,
            // with the InvalidOperationException that Single raises on no match, and the list
            // would be left as it was.
            FillMenuOptionsLaboralFourLevel(ref menuOptions);
            // The fifth level needs the five Siltra submenus that the fourth level adds, and it
            // matches four of them on the Action string set there. It also uses FLC and FPH, which
            // come from the third level, so it depends on both of the calls before it. After it
            // returns, menuOptions refers to the list holding all five levels.
            FillMenuOptionsLaboralFiveLevel(ref menuOptions);
        }

        /// <summary>
        /// Adds the first-level submenus under the module root. Their Action is copied from Name,
        /// so their Action matches the localized resource text.
        /// </summary>
        private static void FillMenuOptionsLaboralChildren(IList<MenuOption> listaMenu, MenuOption laboral)
        {
            // Each of these ten entries sets only Name; the loop below fills in Father, Action and
            // Type. No entry sets a Weight, so Weight does not order them against each other, and
            // their order in this initializer is the order in which they are appended. The labels
            // in the comments between entries are not read by any code.
            var lstLaboralChildMenuOptions = new List<MenuOption>()
            {
                //71, Archivos
                new MenuOption()
                { 
                    // The second level compares against this same resource property,
                    // Resources.Common.ArchivosMayus, when it looks the node up. Both places read
                    // the property at run time, so changing the resource text keeps them matching.
                    // Pointing this entry at a different property without changing the lookup
                    // would make Single find no match and throw.
                    Name = Resources.Common.ArchivosMayus
                },
                //72, Procesos
                new MenuOption()
                {
                    Name = Resources.Common.ProcesosMayus
                },
                //73, Impresos
                new MenuOption()
                {
                    Name = Resources.Common.ImpresosMayus
                },
                //74, IRPF
                new MenuOption()
                {
                    Name = Resources.Common.IRPFMayus
                },
                //75, Listados
                new MenuOption()
                {
                    Name = Resources.Common.ListadosMayus
                },
                //77, Tablas
                new MenuOption()
                { 
                    Name = Resources.Common.TablasMayus
                },
                //96, ClockIn
                new MenuOption()
                { 
                    Name = Resources.Common.ClockInMayus
                },
                //81, AsesorDesk
                new MenuOption()
                { 
                    Name = Resources.Common.AsesorDeskMayus
                },
                //83 Configuracion
                new MenuOption()
                {
                    Name = Resources.Common.ConfiguracionMayus
                },  
                //84 Videotutorial
                new MenuOption()
                {
                    Name = Resources.Common.VideoTutorialMayus
                },
            };

            // Father, Action and Type are set in one pass so each entry only has to give its Name.
            // None of these entries sets a Weight, so they all keep whatever default the property
            // has.
            lstLaboralChildMenuOptions.ForEach(add => 
                {
                    // Father holds a reference to the root instance passed in, not a copy or its
                    // name. The later ToList calls copy references rather than objects, so this
                    // link stays valid in every list the level methods build.
                    add.Father = laboral;
                    // The assignment reads Name after the object initializer has already set it.
                    // An entry whose Name were null would end up with a null Action too. Any code
                    // that later looked these submenus up by Action would need these texts to be
                    // unique across the whole list, including other modules' options.
                    add.Action = add.Name;
                    // The loop runs after all ten entries are built, so this value replaces any
                    // Type an entry might set in its initializer. A first-level entry meant to be
                    // a leaf would therefore also need a change in this loop.
                    add.Type = TypeMenuOption.Menu;
                });

            // The items are added straight to the caller's list. This works without ref because
            // the list object itself is not replaced here.
            lstLaboralChildMenuOptions.ForEach(listaMenu.Add);
        }

        /// <summary>
        /// Adds the second level: the leaf screens and submenus under each first-level node. The
        /// nodes that later levels need must be added here, because the third level looks them up
        /// by name.
        /// </summary>
        private static void FillMenuOptionsLaboralSecondLevel(ref IList<MenuOption> listaMenu)
        {
            // Single throws if no option, or more than one, in the whole list has this name,
            // including options added by other modules. Every first-level name must therefore be
            // unique across the list.
            var laboralArchivo = listaMenu.Single(x => x.Name == Resources.Common.ArchivosMayus);
            // Procesos is the parent of twelve second-level submenus, from NominasFiniquitos at
            // Weight 10 up to ZucchettiHR and FundacionesAportacion, which both carry Weight 110.
            // All twelve have Type Menu, and each receives at least one child from the third
            // level.
            var laboralProceso = listaMenu.Single(x => x.Name == Resources.Common.ProcesosMayus);
            // Impresos gets only one child at this level, the ModelosTipo submenu at Weight 90.
            // The two leaves under ModelosTipo, ComunicacionCese and DemandaSMAC, are added by the
            // third level.
            var laboralImpresos = listaMenu.Single(x => x.Name == Resources.Common.ImpresosMayus);
            // Listados receives fifteen fixed entries here with Weights from 10 to 120, and a
            // sixteenth, DocumentacionAdicional, when JaltaTo() is true. Only ResumenesNominas,
            // ListadoDeCalculosDefinidos and RegistroRetributivo are containers. The other twelve
            // set an AccesoPermission and no Type.
            var laboralListados = listaMenu.Single(x => x.Name == Resources.Common.ListadosMayus);
            // IRPF gets seven entries. Six are leaves with an AccesoPermission and no
            // CrudPermission. The seventh is the ListadosIrpf submenu at Weight 100, which later
            // holds ten listing leaves. CalculoDeclaraciones and CalculoDeclaracionesMasivo are
            // gated by the same AccesoCalculoDeclaraciones value.
            var laboralIRPF = listaMenu.Single(x => x.Name == Resources.Common.IRPFMayus);
            // Configuracion holds ten fixed leaves with Weights 20 to 100 and, in testing setups,
            // one more at 200. ControlRoles and ControlCertificados both use Weight 60, so Weight
            // alone does not decide which of those two comes first.
            var laboralConfiguracion = listaMenu.Single(x => x.Name == Resources.Common.ConfiguracionMayus);
            // Tablas gets fifteen entries. Fourteen are leaves that set both a CrudPermission and
            // an AccesoPermission, with Weights stepping by 10 except PlanesPensiones at 115 and
            // FormacionComplementaria at 121, which fit between 110 and 120 and between 120 and
            // 130. The fifteenth, TablasVarias at 130, is a container filled by the third level.
            var laboralTablas = listaMenu.Single(x => x.Name == Resources.Common.TablasMayus);
            // VideoTutorial gets the Curso leaf at Weight 1 and eight submenus at Weights 2 to 9.
            // Curso and every video leaf of the third level share one Action,
            // CreaVideoTutorialViewModelName(), and one access permission, so only Name and Father
            // tell them apart. A lookup by that Action would match many options and make Single
            // throw.
            var laboralVideo = listaMenu.Single(x => x.Name == Resources.Common.VideoTutorialMayus);
            // AsesorDesk receives four leaves with Weights 1, 20, 30 and 40, each with both an
            // access and a CRUD permission. They come after the Tablas block in the initializer.
            // Father, not their position there, links them to this node.
            var laboralAsesorDesk = listaMenu.Single(x => x.Name == Resources.Common.AsesorDeskMayus);
            // ClockIn receives two leaves: ImportacionIncidenciasDiasYHoras at Weight 1 and
            // ParametrizacionClockIn at Weight 2. This is the last of the ten lookups. If any of
            // them throws, the method exits before ToList and listaMenu is never replaced.
            var laboralClockIn = listaMenu.Single(x => x.Name == Resources.Common.ClockInMayus);

            // ToList copies only the references. The parent objects found above are the same
            // instances that end up in the new list, so Father still points into it.
            var lstLaboralOptions = listaMenu.ToList();


            // AddRange appends the entries after every option already in the copy, in the order
            // written here, grouped by parent. Containers take Action from a
            // ListadosLaboralesConstantes field, from an enum name (Empresas,
            // FundacionesAportacion) or, for TablasVarias, from a literal. Most leaves call a
            // Crea...ViewModelName() method instead. Several sibling pairs share a Weight:
            // ListadoPrevisionPagos and ListadoDeBonus at 90, and ListadoDeudas and
            // ListadoFormacion at 120.
            lstLaboralOptions.AddRange(new List<MenuOption>()
            {
                //71, Menu Archivos
                new MenuOption
                {
                    // Under Archivos, Weights 1 to 4 order the items. Other parents step their
                    // Weights by 10, which leaves room to insert items between them.
                    Name = Resources.Common.Empresas,
                    Action = Common.Enums.Laboral.Menus.Empresas.ToString(),
                    Type = TypeMenuOption.Menu,
                    Father = laboralArchivo, 
                    Weight = 1
                },
                new MenuOption
                {
                    Name = Resources.Common.Trabajadores,
                    Action = ListadosLaboralesConstantes.Trabajadores,
                    Type = TypeMenuOption.Menu,
                    Father = laboralArchivo, 
                    Weight = 2
                }, 
                new MenuOption
                {
                    Name = Resources.Common.FacturasConRetencion,
                    Action = ListadosLaboralesConstantes.FacturasConRetencion,
                    Type = TypeMenuOption.Menu,
                    Father = laboralArchivo, 
                    Weight = 3
                },
                new MenuOption
                { 
                    Name = Resources.Common.ConveniosCategorias,
                    Action = ListadosLaboralesConstantes.ConveniosCategorias, 
                    Type = TypeMenuOption.Menu,
                    Father = laboralArchivo,
                    Weight = 4
                },
                //72, Menu Procesos
                new MenuOption
                {
                    Name = Resources.Common.NominasFiniquitos,
                    Action = ListadosLaboralesConstantes.NominasFiniquitos,
                    Father = laboralProceso,
                    Type = TypeMenuOption.Menu,
                    Weight = 10
                },
                new MenuOption
                {
                    Name = Resources.Common.Atrasos,
                    Action = ListadosLaboralesConstantes.Atrasos,
                    Type = TypeMenuOption.Menu,
                    Father = laboralProceso,
                    Weight = 20
                },
                new MenuOption
                {
                    Name = Resources.Common.Bonus,
                    Action = ListadosLaboralesConstantes.Bonus,
                    Type = TypeMenuOption.Menu,
                    Father = laboralProceso,
                    Weight = 30
                },
                new MenuOption
                {
                    Name = Resources.Common.Deudas,
                    Action = ListadosLaboralesConstantes.Deudas,
                    Type = TypeMenuOption.Menu,
                    Father = laboralProceso,
                    Weight = 40
                },
                new MenuOption
                {
                    Name = Resources.Common.SeguridadSocial,
                    Action = ListadosLaboralesConstantes.SeguridadSocial,
                    Type = TypeMenuOption.Menu,
                    Father = laboralProceso,
                    Weight = 50
                },
                new MenuOption
                {
                    Name = Resources.Common.Sepe,
                    Action = ListadosLaboralesConstantes.Sepe,
                    Type = TypeMenuOption.Menu,
                    Father = laboralProceso,
                    Weight = 60
                },
                new MenuOption
                {
                    Name = Resources.Common.GeneracionAsientoContable,
                    Action = ListadosLaboralesConstantes.GeneracionAsientoContable,
                    Type = TypeMenuOption.Menu,
                    Father = laboralProceso,
                    Weight = 70
                },
                new MenuOption
                {
                    Name = Resources.Common.AplicacionesRalrolio,
                    Action = ListadosLaboralesConstantes.AplicacionesRalrolio,
                    Type = TypeMenuOption.Menu,
                    Father = laboralProceso,
                    Weight = 80
                },
                new MenuOption
                {
                    Name = Resources.Common.Clausulas,
                    Action = ListadosLaboralesConstantes.Clausulas,
                    Type = TypeMenuOption.Menu,
                    Father = laboralProceso,
                    Weight = 90
                },
                new MenuOption
                {
                    Name = Resources.Common.Remesas,
                    Action = ListadosLaboralesConstantes.Remesas,
                    Type = TypeMenuOption.Menu,
                    Father = laboralProceso,
                    Weight = 100
                },
                new MenuOption
                {
                    Name = Resources.Common.ZucchettiHR,
                    Action = ListadosLaboralesConstantes.ZucchettiHR,
                    Type = TypeMenuOption.Menu,
                    Father = laboralProceso,
                    Weight = 110
                },
                new MenuOption
                {
                    Name = Resources.Common.FundacionesAportacion,
                    Action = Common.Enums.Laboral.Menus.FundacionesAportacion.ToString(),
                    Type = TypeMenuOption.Menu,
                    Father = laboralProceso,
                    Weight = 110
                },
                //73, Menu Impresos
                new MenuOption
                {
                    Name = Resources.Common.ModelosTipo,
                    Action = ListadosLaboralesConstantes.ModelosTipo,
                    Type = TypeMenuOption.Menu,
                    Father = laboralImpresos,
                    Weight = 90
                },
                //75, Menu Listados
                new MenuOption
                {
                    Name = Resources.Common.ResumenesNominas,
                    Action = ListadosLaboralesConstantes.ResumenesNominas,
                    Type = TypeMenuOption.Menu,
                    Father = laboralListados, 
                    Weight = 10
                },
                new MenuOption
                {
                    Name = Resources.Common.ListadoDeCalculosDefinidos,
                    Action = ListadosLaboralesConstantes.ListadoDeCalculosDefinidos,
                    Type = TypeMenuOption.Menu,
                    Father = laboralListados,
                    Weight = 15
                },
                new MenuOption
                {
                    Name = Resources.Common.RegistroRetributivo,
                    Action = ListadosLaboralesConstantes.RegistroRetributivo,
                    Type = TypeMenuOption.Menu,
                    Father = laboralListados,
                    Weight = 18
                },
                new MenuOption
                {
                    Name = Resources.Common.ListadoAvisosVencimientos,
                    Action = ListadosLaboralesConstantes.CreaListadoAvisosVencimientosViewModelName(),
                    AccesoPermission = Common.Enums.Configuration.Permission.AcessoListadoAvisosVencimientos.ToString(),
                    Father = laboralListados, 
                    Weight = 20
                },
                new MenuOption
                {
                    Name = Resources.Common.ListadoVariaciones,
                    Action = ListadosLaboralesConstantes.CreaListadoVariacionesViewModelName(),
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoListadoVariaciones.ToString(),
                    Father = laboralListados,
                    Weight = 30
                },
                new MenuOption
                {
                    Name = Resources.Common.ListadoDiasHoras,
                    Action = ListadosLaboralesConstantes.CreaListadoDiasYHorasViewModelName(),
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoListadoDiasHoras.ToString(),
                    Father = laboralListados,
                    Weight = 50
                },
                new MenuOption
                {
                    Name = Resources.Common.ListadoHorasExtra, 
                    Action = ListadosLaboralesConstantes.CreaListadoHorasExtraViewModelName(),
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoListadoHorasExtras.ToString(),
                    Father = laboralListados,
                    Weight = 60
                },
                new MenuOption
                {
                    Name = Resources.Common.ListadoMovimientosPersonal, 
                    Action =  ListadosLaboralesConstantes.CreaListadoMovimientoPersonalViewModelName(),
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoListadoMovimientosPersonal.ToString(),
                    Father = laboralListados,
                    Weight = 70
                },
                new MenuOption
                {
                    Name = Resources.Common.ListadoGastosDepartamentos, 
                    Action = ListadosLaboralesConstantes.CreaListadoGastoDepartamentoViewModelName(),
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoGastosPorDepartamentos.ToString(),
                    Father = laboralListados,
                    Weight = 80
                },
                new MenuOption
                {
                    Name = Resources.Common.ListadoPrevisionPagos, 
                    Action = ListadosLaboralesConstantes.CreaListadoPrevisionPagosViewModelName(),
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoListadoPrevisionPagos.ToString(), 
                    Father = laboralListados,
                    Weight = 90
                },
                new MenuOption
                {
                    Name = Resources.Common.ListadoDeBonus,
                    Action = ListadosLaboralesConstantes.CreaListadoDeBonusViewModelName(),
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoListadoDeBonus.ToString(),
                    Father = laboralListados,
                    Weight = 90
                },
                new MenuOption
                {
                    Name = Resources.Common.ListadoDeAtrasos,
                    Action = ListadosLaboralesConstantes.CreaListadoAtrasosViewModelName(),
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoListadoDeAtrasos.ToString(),
                    Father = laboralListados,
                    Weight = 100
                },
                new MenuOption
                {
                    Name = Resources.Common.ListadoGestionDespachos,
                    Action = ListadosLaboralesConstantes.CreaListadoGestionDespachosViewModelName(),
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoListadoGestionDespachos.ToString(),
                    Father = laboralListados,
                    Weight = 110
                },
                new MenuOption
                {
                    Name = Resources.Common.ListadoDeudas,
                    Action = ListadosLaboralesConstantes.CreaListadoDeudasViewModelName(),
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesosListadoDeudas.ToString(),
                    Father = laboralListados,
                    Weight = 120
                },
                new MenuOption
                {
                    Name = Resources.Common.ListadoFormacion,
                    Action = ListadosLaboralesConstantes.CreaListadoFormacionComplementariaViewModelName(),
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoListadoFormacionComplementaria.ToString(),
                    Father = laboralListados,
                    Weight = 120
                },
                //74, Menu IRPF
                new MenuOption
                {
                    Name = Resources.Common.CalculoIrpf, 
                    Action = ListadosLaboralesConstantes.CreaCalculoMasivoIRPFViewModelName(),
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoCalculoIRPF.ToString(), 
                    Father = laboralIRPF, 
                    Weight = 10
                },
                new MenuOption
                {
                    Name = Resources.Common.HistoricoCalculoIrpf, 
                    Action = ListadosLaboralesConstantes.CreaHistoricoCalculoIRPFViewModelName(),
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoHistoricoCalculoIRPF.ToString(),
                    Father = laboralIRPF, 
                    Weight = 20
                },
                new MenuOption
                {
                    Name = Resources.Common.ComunicacionDatosPagadoModelo145, 
                    Action = ListadosLaboralesConstantes.CreaListadoModelo145ViewModelName(),
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoComunicacionDatosPagadorModelo145.ToString(), 
                    Father = laboralIRPF,
                    Weight = 60
                },
                new MenuOption
                {
                    Name = Resources.Common.CalculoDeclaraciones, 
                    Action = ListadosLaboralesConstantes.CreaCalculoDeclaracionesViewModelName(),
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoCalculoDeclaraciones.ToString(),
                    Father = laboralIRPF,
                    Weight = 70
                },
                new MenuOption
                {
                    Name = Resources.Common.CalculoDeclaracionesMasivo, 
                    Action = ListadosLaboralesConstantes.CreaCalculoDeclaracionesMasivoViewModelName(),
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoCalculoDeclaraciones.ToString(),
                    Father = laboralIRPF,
                    Weight = 80
                },
                new MenuOption
                {
                    Name = Resources.Common.CertificadoRetenciones, 
                    Action = ListadosLaboralesConstantes.CreaCertificadoRetencionesViewModelName(),
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoCertificadoRetenciones.ToString(),
                    Father = laboralIRPF,
                    Weight = 90
                },
                new MenuOption
                {
                    Name = Resources.Common.ListadosIrpf,
                    Action = ListadosLaboralesConstantes.ListadosIrpf,
                    Type = TypeMenuOption.Menu,
                    Father = laboralIRPF,
                    Weight = 100
                },
                //77, Menu Tablas
                new MenuOption
                { 
                    Name = Resources.Common.PorcentajesCotizacion, 
                    Action = ListadosLaboralesConstantes.CreaListCotizacionViewModelName(), 
                    CrudPermission = Common.Enums.Configuration.Permission.CrudPorcentajesCotizacion.ToString(), 
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoPorcentajesCotizacion.ToString(),
                    Father = laboralTablas,
                    Weight = 10
                },
                new MenuOption
                {
                    Name = Resources.Common.GruposTarifa,
                    Action = ListadosLaboralesConstantes.CreaListGrupoTarifa2ViewModelName(),
                    CrudPermission = Common.Enums.Configuration.Permission.CrudGruposTarifa.ToString(),
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoGruposTarifa.ToString(),
                    Father = laboralTablas,
                    Weight = 20
                },
                new MenuOption
                {
                    Name = Resources.Common.BonificacionesSeguridadSocial,
                    Action = ListadosLaboralesConstantes.CreaListBonificacionViewModelName(),
                    CrudPermission = Common.Enums.Configuration.Permission.CrudBonificacionesSeguridadSocial.ToString(),
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoBonificacionesSeguridadSocial.ToString(),
                    Father = laboralTablas,
                    Weight = 30
                },
                new MenuOption
                {
                    Name = Resources.Common.PorcentajesIrpf,
                    Action = ListadosLaboralesConstantes.CreaListPorcentajeIRPFViewModelName(),
                    CrudPermission = Common.Enums.Configuration.Permission.CrudPorcentajesIRPF.ToString(),
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoPorcentajesIRPF.ToString(),
                    Father = laboralTablas,
                    Weight = 40
                },
                new MenuOption
                {
                    Name = Resources.Common.CalendariosLaborales,
                    Action = ListadosLaboralesConstantes.CreaListCalendarioViewModelName(),
                    CrudPermission = Common.Enums.Configuration.Permission.CrudCalendariosLaborales.ToString(),
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoCalendariosLaborables.ToString(),
                    Father = laboralTablas,
                    Weight = 50
                },
                new MenuOption
                {
                    Name = Resources.Common.Contratos,
                    Action = ListadosLaboralesConstantes.CreaListContratoViewModelName(),
                    CrudPermission = Common.Enums.Configuration.Permission.CrudContratos.ToString(),
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoContratos.ToString(),
                    Father = laboralTablas,
                    Weight = 60
                },
                new MenuOption
                {
                    Name = Resources.Common.ClausulasContratos,
                    Action = ListadosLaboralesConstantes.CreaEditableListClausulasContratoViewModelName(),
                    CrudPermission = Common.Enums.Configuration.Permission.CrudClausulas.ToString(),
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoClausulas.ToString(),
                    Father = laboralTablas,
                    Weight = 70
                },
                new MenuOption
                {
                    Name = Resources.Common.ConceptosSalariales,
                    Action = ListadosLaboralesConstantes.CreaEditableListConceptosSalarialesViewModelName(),
                    CrudPermission = Common.Enums.Configuration.Permission.CrudConceptosSalariales.ToString(),
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoConceptosSalariales.ToString(),
                    Father = laboralTablas,
                    Weight = 80
                },
                new MenuOption
                {
                    Name = Resources.Common.TablaOcupaciones,
                    Action = ListadosLaboralesConstantes.CreaListOcupacionViewModelName(),
                    CrudPermission = Common.Enums.Configuration.Permission.CrudTablaOcupaciones.ToString(),
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoTablaOcupaciones.ToString(),
                    Father = laboralTablas,
                    Weight = 90
                },
                new MenuOption
                {
                    Name = Resources.Common.CodigosCnae,
                    Action = ListadosLaboralesConstantes.CreaListCodigoCNAEViewModelName(),
                    CrudPermission = Common.Enums.Configuration.Permission.CrudCodigosCNAE.ToString(),
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoCodigosCNAE.ToString(),
                    Father = laboralTablas,
                    Weight = 100
                },
                new MenuOption
                {
                    Name = Resources.Common.ConceptosPagasGarantias,
                    Action = ListadosLaboralesConstantes.CreaEditableListConceptosPagasGarantiasViewModelName(),
                    CrudPermission = Common.Enums.Configuration.Permission.CrudConceptosPagasGarantias.ToString(),
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoConceptosPagasGarantias.ToString(),
                    Father = laboralTablas,
                    Weight = 110
                },
                new MenuOption
                {
                    Name = Resources.Common.PlanesPensiones,
                    Action = ListadosLaboralesConstantes.CreaListPlanPensionViewModelName(),
                    CrudPermission = Common.Enums.Configuration.Permission.CrudPlanPension.ToString(),
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoPlanPension.ToString(),
                    Father = laboralTablas,
                    Weight = 115
                },
                new MenuOption
                {
                    Name = Resources.Common.AgenciasColocacion,
                    Action = ListadosLaboralesConstantes.CreaEditableListAgenciasColocacionViewModelName(),
                    CrudPermission = Common.Enums.Configuration.Permission.CrudAgenciasColocacion.ToString(),
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoAgenciasColocacion.ToString(),
                    Father = laboralTablas,
                    Weight = 120
                },
                new MenuOption
                {
                    Name = Resources.Common.FormacionComplementaria,
                    Action = ListadosLaboralesConstantes.CreaEditableListFormacionComplementariaViewModelName(),
                    CrudPermission = Common.Enums.Configuration.Permission.CrudFormacionComplementaria.ToString(),
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoFormacionComplementaria.ToString(),
                    Father = laboralTablas,
                    Weight = 121
                },
                new MenuOption
                {
                    Name = Resources.Common.TablasVarias,
                    Action = "Tablasvarias",
                    Type = TypeMenuOption.Menu,
                    Father = laboralTablas,
                    Weight = 130
                },
                new MenuOption
                {
                    Name = Resources.Common.AsesorDeskRelacionEmpresas,
                    Action = ListadosLaboralesConstantes.CreaAsesorDeskRelacionEmpresasViewModelName(),
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoAsesorDeskRelacionEmpresas.ToString(),
                    CrudPermission = Common.Enums.Configuration.Permission.CrudAsesorDeskRelacionEmpresas.ToString(),                    
                    Father = laboralAsesorDesk,
                    Weight = 1
                },
                new MenuOption
                {
                    Name = Resources.Common.AsesorDeskParametrizacionGenerica,
                    Action = ListadosLaboralesConstantes.CreaAsesorDeskParametrizacionGenericaViewModelName(),
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoAsesorDeskParametrizacionGenerica.ToString(),
                    CrudPermission = Common.Enums.Configuration.Permission.CrudAsesorDeskParametrizacionGenerica.ToString(),
                    Father = laboralAsesorDesk,
                    Weight = 20
                },
                new MenuOption
                {
                    Name = Resources.Common.AsesorDeskParametrizacionEmpresas,
                    Action = ListadosLaboralesConstantes.CreaAsesorDeskParametrizacionEmpresasViewModelName(),
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoAsesorDeskParametrizacionEmpresas.ToString(),
                    CrudPermission = Common.Enums.Configuration.Permission.CrudAsesorDeskParametrizacionEmpresas.ToString(),
                    Father = laboralAsesorDesk,
                    Weight =30
                },
                new MenuOption
                {
                    Name = Resources.Common.ImportacionConceptosVariablesAsesorDesk,
                    Action = ListadosLaboralesConstantes.CreaImportacionConceptosVariablesAsesorDeskViewModelName(),
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoAsesorDeskAsignacionConceptosVariables.ToString(),
                    CrudPermission = Common.Enums.Configuration.Permission.CrudAsesorDeskAsignacionConceptosVariables.ToString(),
                    Father = laboralAsesorDesk,
                    Weight =40
                },
                new MenuOption
                {
                    Name = Resources.Common.ClockInImportacionIncidenciasDiasYHoras,
                    Action = ListadosLaboralesConstantes.CreaClockInImportacionIncidenciasDiasYHorasViewModelName(),
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoClockInImportacionIncidenciasDiasYHoras.ToString(),
                    CrudPermission = Common.Enums.Configuration.Permission.CrudClockInImportacionIncidenciasDiasYHoras.ToString(),
                    Father = laboralClockIn,
                    Weight = 1
                },
                new MenuOption 
                {
                    Name = Resources.Common.ParametrizacionClockIn,
                    Action = ListadosLaboralesConstantes.CreaParametrizacionClockInViewModelName(),
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoParametrizacionAsientoContable.ToString(),
                    CrudPermission = Common.Enums.Configuration.Permission.AccesoParametrizacionAsientoContable.ToString(),
                    Father = laboralClockIn,
                    Weight = 2
                },
                //83 Menu Configuracion
                new MenuOption
                { 
                    Name = Resources.Common.Preferencias,
                    Action = ListadosLaboralesConstantes.CreaEditPreferenciaViewModelName(),
                    CrudPermission = Common.Enums.Configuration.Permission.CrudPreferencias.ToString(),
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoPreferencias.ToString(),
                    Father = laboralConfiguracion, 
                    Weight = 20
                },
                new MenuOption
                {
                    Name = Resources.Common.Auditoria, 
                    Action = ListadosLaboralesConstantes.CreaListAuditViewModelName(),
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoAuditoria.ToString(),
                    Father = laboralConfiguracion, 
                    Weight = 30
                },
               new MenuOption
                {
                    Name = Resources.Common.UserActivity, 
                    Action = ListadosLaboralesConstantes.CreaActividadUsuariosViewModelName(),
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoActividadUsuarios.ToString(),
                    Father = laboralConfiguracion,
                    Weight = 40
                },
                new MenuOption
                { 
                    Name = Resources.Common.ControlUsuarios, 
                    Action = ListadosLaboralesConstantes.CreaListUserViewModelName(),
                    CrudPermission = Common.Enums.Configuration.Permission.CrudControlUsuarios.ToString(),
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoControlUsuarios.ToString(),
                    Father = laboralConfiguracion, 
                    Weight = 50
                },
                new MenuOption
                { 
                    Name = Resources.Common.ControlRoles, 
                    Action = ListadosLaboralesConstantes.CreaListRoleViewModelName(),
                    CrudPermission = Common.Enums.Configuration.Permission.CrudControlRoles.ToString(),
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoControlRoles.ToString(),
                    Father = laboralConfiguracion, 
                    Weight = 60
                },
                new MenuOption
                {
                    Name = Resources.Common.ControlCertificados, 
                    Action = ListadosLaboralesConstantes.CreaListCertificadoViewModelName(),
                    CrudPermission = Common.Enums.Configuration.Permission.CrudControlCertificados.ToString(),
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoControlCertificados.ToString(),
                    Father = laboralConfiguracion, 
                    Weight = 60
                },
                new MenuOption
                { 
                    Name = Resources.Common.AutorizadosSistemaRed, 
                    Action = ListadosLaboralesConstantes.CreaListAutorizadosSistemaRedViewModelName(),
                    CrudPermission = Common.Enums.Configuration.Permission.CrudAutorizadosSistemaRED.ToString(),
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoAutorizadosSistemaRED.ToString(),
                    Father = laboralConfiguracion, 
                    Weight = 70
                },
                new MenuOption
                {
                    Name = Resources.Common.Notificaciones, 
                    Action = ListadosLaboralesConstantes.CreaEditableListNotificacionViewModelName(),
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoNotificacion.ToString(),
                    Father = laboralConfiguracion, 
                    Weight = 80
                },
                new MenuOption
                {
                    Name = Resources.Common.TraspasoResultado, 
                    Action = ListadosLaboralesConstantes.CreaTraspasoResultadoViewModelName(),
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoResultadosTraspaso.ToString(),
                    Father = laboralConfiguracion,
                    Weight = 90
                },
                new MenuOption
                {
                    Name = Resources.Common.Soporte, 
                    Action = ListadosLaboralesConstantes.CreaSoporteViewModelName(),
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoSoporte.ToString(),
                    Father = laboralConfiguracion,
                    Weight = 100
                },
                //84 Menu VideoTutorial
                new MenuOption
                {
                    Name = Resources.Common.Curso,
                    Action = ListadosLaboralesConstantes.CreaVideoTutorialViewModelName(),
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoVideoTutoriales.ToString(),
                    Father = laboralVideo,
                    Weight = 1
                },
                new MenuOption
                { 
                    Name = Resources.Common.EmpresasVideo,
                    Action = ListadosLaboralesConstantes.EmpresasVideo,
                    Type = TypeMenuOption.Menu,
                    Father = laboralVideo,
                    Weight = 2
                },
                new MenuOption
                { 
                    Name = Resources.Common.TrabajadoresVideo,
                    Action = ListadosLaboralesConstantes.TrabajadoresVideo,
                    Type = TypeMenuOption.Menu,
                    Father = laboralVideo, 
                    Weight = 3
                },
                new MenuOption
                { 
                    Name = Resources.Common.ConveniosVideo, 
                    Action = ListadosLaboralesConstantes.ConveniosVideo,
                    Type = TypeMenuOption.Menu, 
                    Father = laboralVideo,
                    Weight = 4
                },
                new MenuOption
                { 
                    Name = Resources.Common.AsientosContableVideo, 
                    Action = ListadosLaboralesConstantes.AsientosContableVideo,
                    Type = TypeMenuOption.Menu,
                    Father = laboralVideo, 
                    Weight = 5
                },
                new MenuOption
                { 
                    Name = Resources.Common.ListadosVideo,
                    Action = ListadosLaboralesConstantes.ListadosVideo,
                    Type = TypeMenuOption.Menu,
                    Father = laboralVideo,
                    Weight = 6
                }, 
                new MenuOption
                { 
                    Name = Resources.Common.PortalAsesorVideo,
                    Action = ListadosLaboralesConstantes.PortalAsesorVideo,
                    Type = TypeMenuOption.Menu,
                    Father = laboralVideo,
                    Weight = 7
                },
                new MenuOption
                { 
                    Name = Resources.Common.NetContrataVideo,
                    Action = ListadosLaboralesConstantes.NetContrataVideo,
                    Type = TypeMenuOption.Menu,
                    Father = laboralVideo,
                    Weight = 8
                },
                new MenuOption
                { 
                    Name = Resources.Common.ClockinVideo, 
                    Action = ListadosLaboralesConstantes.ClockinVideo,
                    Type = TypeMenuOption.Menu,
                    Father = laboralVideo,
                    Weight = 9
                }
            });

            // This option exists only in testing configurations and hangs under Configuracion.
            // With Weight 200 it sorts after every fixed entry there; the highest fixed one is
            // 100.
            if (ConfigManager.IsTesting())
            {
                // No permissions are set here, so this option carries neither an access nor an
                // edit permission.
                var mantenimientoClientesNetContrata = new MenuOption()
                {
                    Name = Resources.Common.MantenimientoClientesNetContrata,
                    Action = ListadosLaboralesConstantes.ListClientesNetContrataViewModel,
                    Father = laboralConfiguracion,
                    Weight = 200
                };

                // The option is appended after the whole AddRange, so it comes after every fixed
                // option both in list order and by Weight. It goes into the copy, not into
                // listaMenu. It reaches the caller only through the assignment at the end of this
                // method.
                lstLaboralOptions.Add(mantenimientoClientesNetContrata);
            }

            // This node is added only when JaltaTo() is true. The third level adds a child under
            // it under the same condition, finding it by the enum name, so both checks have to
            // stay in step.
            if (ConfigManager.JaltaTo())
            {
                // Built with separate assignments instead of an object initializer, with the same
                // result. Only the five properties assigned below are set; CrudPermission and
                // AccesoPermission keep their defaults.
                var documentacionAdicional = new MenuOption();
                // The Name here is the enum's string, not a resource string. The third level finds
                // this node by that exact string, so both places must use the same enum value.
                documentacionAdicional.Name = Common.Enums.Laboral.Menus.DocumentacionAdicional.ToString();
                // Action comes from a ListadosLaboralesConstantes field, so Name and Action differ
                // on this node. The first-level submenus, by contrast, repeat their Name as their
                // Action.
                documentacionAdicional.Action = ListadosLaboralesConstantes.DocumentacionAdicionalViewModel;
                // Type Menu makes this node a container. When JaltaTo() is true, the third level
                // adds exactly one child under it, and nothing else in the shown code does.
                documentacionAdicional.Type = TypeMenuOption.Menu;
                // laboralListados is the object returned by the Listados lookup at the top of this
                // method. This node therefore becomes a sibling of the fifteen fixed Listados
                // entries.
                documentacionAdicional.Father = laboralListados;
                // Weight 19 puts it after RegistroRetributivo (18) and before
                // ListadoAvisosVencimientos (20) under Listados.
                documentacionAdicional.Weight = 19;

                // From this point lstLaboralOptions holds one option whose Name is the enum
                // string. The third level searches for that Name in the list this method hands
                // back, and it must match exactly once there.
                lstLaboralOptions.Add(documentacionAdicional);
            }

            // Replaces the caller's list with the extended copy. Without this assignment,
            // everything added in this method would be lost.
            listaMenu = lstLaboralOptions;

        }

        /// <summary>
        /// Adds the third level under the second-level nodes. Every name looked up here must
        /// already appear exactly once, or Single throws.
        /// </summary>
        private static void FillMenuOptionsLaboralThirdLevel(ref IList<MenuOption> listaMenu)
        {
            // These lookups run against listaMenu, which at this point is the list as the second
            // level left it. Options added further down in this method are not visible to them.
            var laboralArchivoEmpresa = listaMenu.Single(x => x.Name == Resources.Common.Empresas);
            // Trabajadores is the parent of thirteen leaves with Weights 10 to 140 and of the
            // ImpresosTrabajadores submenu at 150. No fixed child uses 110, the Weight of the
            // ImportacionIncidencias option that joins them only when its setting is on.
            var laboralArchivoTrabajador = listaMenu.Single(x => x.Name == Resources.Common.Trabajadores);
            // FacturasConRetencion gets four leaves, none of which sets a Weight. The resident and
            // non-resident invoice lists share both their CRUD and access permission values.
            var laboralArchivoProfesionales = listaMenu.Single(x => x.Name == Resources.Common.FacturasConRetencion);
            // ConveniosCategorias gets five fixed leaves at Weights 0, 10, 20, 30 and 40, then
            // SuscripcionConvenios at 50 and, in testing, DescargarConvenios at 60. The later
            // lookup for those two returns this same object, because both lookups search the
            // unchanged listaMenu.
            var laboralArchivoConvenios = listaMenu.Single(x => x.Name == Resources.Common.ConveniosCategorias);

            // NominasFiniquitos gets seven leaves. RecibosNomina and RecibosAnticipo both use
            // Weight 40, and RecibosDeAtraso and RecibosDeBonus both use 60, so Weight alone does
            // not order those pairs.
            var laboralProcesoNominas = listaMenu.Single(x => x.Name == Resources.Common.NominasFiniquitos);
            // Atrasos gets two leaves at Weights 10 and 11, ListAtraso and
            // CalculoAtrasosAutomaticos, each with its own CRUD and access permissions.
            var laboralProcesoAtrasos = listaMenu.Single(x => x.Name == Resources.Common.Atrasos);
            // Bonus has a single child at this level, CalculoBonus at Weight 10, gated by an
            // access permission only.
            var laboralProcesoBonus = listaMenu.Single(x => x.Name == Resources.Common.Bonus);
            // Deudas is found here only to act as Father of GeneracionAnticipos at Weight 10.
            var laboralProcesoDeudas = listaMenu.Single(x => x.Name == Resources.Common.Deudas);
            // SeguridadSocial gets six submenus at Weights 10 to 60: AFI, FDI, FIE, CRA,
            // ComplementariasBases and CotizacionesSiltra. It also gets the ModelosTA leaf at 100.
            // The six submenus take their Action from the Menus enum, and the fourth level finds
            // all six by Name.
            var laboralProcesoSeguridadSocial = listaMenu.Single(x => x.Name == Resources.Common.SeguridadSocial);
            // Sepe gets two submenus, ContratosTrabajoMenu at 10 and CertificadosEmpresaMenu at
            // 20. The fourth level fills them with five and four leaves.
            var laboralProcesoSepe = listaMenu.Single(x => x.Name == Resources.Common.Sepe);
            // GeneracionAsientoContable gets three leaves at Weights 10, 20 and 30. The last of
            // them is named GeneracionAsiento.
            var laboralProcesoGeneracionAsientoContable = listaMenu.Single(x => x.Name == Resources.Common.GeneracionAsientoContable);
            // AplicacionesRalrolio also gets three leaves. Its third, at Weight 30, has the same
            // Name, Action and permission as the GeneracionAsiento leaf under
            // GeneracionAsientoContable. No later level looks up that Name, so two options with it
            // do not make Single throw.
            var laboralProcesoAplicacionesRalrolio = listaMenu.Single(x => x.Name == Resources.Common.AplicacionesRalrolio);
            // Clausulas has one child at this level, AsignacionMasivaClausulas at Weight 10.
            var laboralProcesoClausulas = listaMenu.Single(x => x.Name == Resources.Common.Clausulas);
            // Remesas gets three leaves at 10, 20 and 30. The first two share one access and one
            // CRUD permission. The listing at 30 has only its own access permission.
            var laboralProcesoRemesas = listaMenu.Single(x => x.Name == Resources.Common.Remesas);
            // ZucchettiHR gets four leaves at Weights 10 to 40, each with an access permission and
            // no CRUD permission.
            var laboralProcesoZucchettiHR = listaMenu.Single(x => x.Name == Resources.Common.ZucchettiHR);
            // ModelosTipo hangs under Impresos, but its variable is named
            // laboralProcesoModelosTipo. Only its Name decides which node is found.
            var laboralProcesoModelosTipo = listaMenu.Single(x => x.Name == Resources.Common.ModelosTipo);

            // The variable is named NominaFiniquitoMes, but the lookup matches ResumenesNominas.
            // Its three leaves set no Weight.
            var laboralListadosNominaFiniquitoMes = listaMenu.Single(x => x.Name == Resources.Common.ResumenesNominas);
            // ListadoDeCalculosDefinidos gets two leaves at Weights 10 and 20: the template
            // maintenance and the template listing.
            var laboralListadosCalculosDefinidos = listaMenu.Single(x => x.Name == Resources.Common.ListadoDeCalculosDefinidos);
            // RegistroRetributivo gets two leaves at Weights 10 and 20, each gated by its own
            // access permission.
            var laboralListadosRegistroRetributivo = listaMenu.Single(x => x.Name == Resources.Common.RegistroRetributivo);

            // ListadosIrpf is the container created under IRPF. It receives ten listing leaves,
            // none of which sets a Weight or a CRUD permission.
            var laboralIRPFListadosIrpf = listaMenu.Single(x => x.Name == Resources.Common.ListadosIrpf);

            // TablasVarias is found by its Name, while its Action is the literal "Tablasvarias",
            // so a lookup by Action would need that literal instead. It gets thirteen leaves
            // without a Weight, each with CRUD and access permissions.
            var laboralTablasVarias = listaMenu.Single(x => x.Name == Resources.Common.TablasVarias);
            // EmpresasVideo gets five video leaves. Like every video leaf in this method, they set
            // no Weight.
            var laboralVideoTutorialEmpresas = listaMenu.Single(x => x.Name == Resources.Common.EmpresasVideo);
            // TrabajadoresVideo gets six video leaves, from CreacionTrabajador to
            // IntroduccionFacturasProfesionales.
            var laboralVideoTutorialTrabajadores = listaMenu.Single(x => x.Name == Resources.Common.TrabajadoresVideo);
            // ConveniosVideo gets two video leaves, CreacionConvenio and ActualizacionConvenio.
            var laboralVideoTutorialConvenios = listaMenu.Single(x => x.Name == Resources.Common.ConveniosVideo);
            // AsientosContableVideo gets one leaf, named AsientosContable.
            var laboralVideoTutorialAsientosContables = listaMenu.Single(x => x.Name == Resources.Common.AsientosContableVideo);
            // ListadosVideo gets one leaf, RegistroRetributivoVideo.
            var laboralVideoTutorialListados = listaMenu.Single(x => x.Name == Resources.Common.ListadosVideo);
            // PortalAsesorVideo gets one leaf, VideoPortalAsesor.
            var laboralVideoTutorialPortalAsesor = listaMenu.Single(x => x.Name == Resources.Common.PortalAsesorVideo);
            // NetContrataVideo gets one leaf, VideoNetContrata.
            var laboralVideoTutorialNetContrata = listaMenu.Single(x => x.Name == Resources.Common.NetContrataVideo);
            // ClockinVideo gets one leaf, VideoClockin. With this, all eight video submenus from
            // the second level are used as parents here.
            var laboralVideoTutorialClockin = listaMenu.Single(x => x.Name == Resources.Common.ClockinVideo);
            // This lookup is placed after the video nodes, but lookups can come in any order as
            // long as they all run before the AddRange that uses them.
            var laboralProcesoFundacionesAportacion = listaMenu.Single(x => x.Name == Resources.Common.FundacionesAportacion);

            // Each entry below lists its Father explicitly. An entry with no Weight keeps the
            // property's default and sorts by that.
            var lstLaboralOptions = listaMenu.ToList();
            // The new entries are appended after every option already present, in the order
            // written, grouped by parent. Several of them are containers that the later levels use
            // as parents: ImpresosTrabajadores, the six SeguridadSocial submenus, the two Sepe
            // submenus, and FLC, FPH and MenuAportacionPlanPension. The fourth and fifth levels
            // can find them only because they are in this list.
            lstLaboralOptions.AddRange(new List<MenuOption>()
            {
                //71, Menus Archivos
                new MenuOption {Name = Resources.Common.MantenimientoEmpresas, Action = ListadosLaboralesConstantes.CreaListEmpresaLaboralViewModelName(), Father = laboralArchivoEmpresa, CrudPermission = Common.Enums.Configuration.Permission.CrudEmpresas.ToString(), AccesoPermission = Common.Enums.Configuration.Permission.AccesoEmpresas.ToString(), Weight = 10},
                new MenuOption {Name = Resources.Common.BloqueoProcesos, Action = ListadosLaboralesConstantes.BloqueoDeProcesosViewModel, AccesoPermission = Common.Enums.Configuration.Permission.AccesoBloqueoProcesos.ToString(), Father = laboralArchivoEmpresa, Weight = 20},
                new MenuOption {Name = Resources.Common.ActualizarDatosEjercicio, Action = ListadosLaboralesConstantes.ActualizarDatosEjercicioViewModel, AccesoPermission = Common.Enums.Configuration.Permission.AccesoActualizarDatosEjercicio.ToString(), Father = laboralArchivoEmpresa, Weight = 30},
                new MenuOption {Name = Resources.Common.AsignarCNAE2025, Action = ListadosLaboralesConstantes.AsignacionCNAE2025ViewModel, AccesoPermission = Common.Enums.Configuration.Permission.AccesoAsignacionCNAE2025.ToString(), Father = laboralArchivoEmpresa, Weight = 40},
                new MenuOption {Name = Resources.Common.MantenimientoTrabajadoresShort, Action = ListadosLaboralesConstantes.CreaListTrabajadorShortViewModelName(), Father = laboralArchivoTrabajador, CrudPermission = Common.Enums.Configuration.Permission.CrudTrabajadores.ToString(), AccesoPermission = Common.Enums.Configuration.Permission.AccesoTrabajadores.ToString(), Weight = 10 },
                new MenuOption {Name = Resources.Common.MantenimientoTrabajadores, Action = ListadosLaboralesConstantes.CreaListTrabajadorViewModelName(), Father = laboralArchivoTrabajador, CrudPermission = Common.Enums.Configuration.Permission.CrudTrabajadores.ToString(), AccesoPermission = Common.Enums.Configuration.Permission.AccesoTrabajadores.ToString(), Weight = 20 },
                new MenuOption {Name = Resources.Common.Buscar, Action = ListadosLaboralesConstantes.CreaBusquedaAvanzadaTrabajadorViewModelName(), AccesoPermission = Common.Enums.Configuration.Permission.AccesoBuscarTrabajadores.ToString(), Father = laboralArchivoTrabajador, Weight = 30 },
                new MenuOption {Name = Resources.Common.OperacionesMasivas, Action = ListadosLaboralesConstantes.CreaOperacionesMasivasViewModelName(), AccesoPermission = Common.Enums.Configuration.Permission.AccesoOperacionesMasivas.ToString(), Father = laboralArchivoTrabajador, Weight = 40 },
                new MenuOption {Name = Resources.Common.VariacionesMasivas, Action = ListadosLaboralesConstantes.CreaProcVariacionesMasivasViewModelName(), AccesoPermission = Common.Enums.Configuration.Permission.AccesoVariacionesMasivas.ToString(), Father = laboralArchivoTrabajador, Weight = 50 },
                new MenuOption {Name = Resources.Common.HistoricoCotizacion, Action = ListadosLaboralesConstantes.CreaListadoCotizacionTrabajadorViewModelName(), AccesoPermission = Common.Enums.Configuration.Permission.AccesoHistoricoCotizacion.ToString(), Father = laboralArchivoTrabajador, Weight = 60 },
                new MenuOption {Name = Resources.Common.HistoricoSalarios, Action = ListadosLaboralesConstantes.CreaListadoSueldoTrabajadorViewModelName(), AccesoPermission = Common.Enums.Configuration.Permission.AccesoHistoricoSalarios.ToString(), Father = laboralArchivoTrabajador, Weight = 70 },
                new MenuOption {Name = Resources.Common.DetalleHistoricoDeRetribuciones, Action = ListadosLaboralesConstantes.CreaListAcumuladoIRPFViewModelName(), AccesoPermission = Common.Enums.Configuration.Permission.AccesoDetalleHistoricoRetribuciones.ToString(), Father = laboralArchivoTrabajador, Weight = 80},
                new MenuOption {Name = Resources.Common.HistoricoCondicionesCalculos, Action = ListadosLaboralesConstantes.CreaListadoCondicionDeCalculoViewModelName(), AccesoPermission = Common.Enums.Configuration.Permission.AccesoHistoricoCondicionesCalculos.ToString(), Father = laboralArchivoTrabajador, Weight = 90},
                new MenuOption {Name = Resources.Common.EstimacionDeCosteSalarial, Action = ListadosLaboralesConstantes.CreaSimulacionSalarioViewModelName(), AccesoPermission = Common.Enums.Configuration.Permission.AccesoEstimacionCosteSalarial.ToString(), Father = laboralArchivoTrabajador, Weight = 100 },
                new MenuOption {Name = Resources.Common.AltasMasivasTrabajadores, Action = ListadosLaboralesConstantes.CreaAltasMasivasTrabajadoresViewModelName(), AccesoPermission = Common.Enums.Configuration.Permission.AccesoAltasMasivasTrabajadores.ToString(), Father = laboralArchivoTrabajador, Weight = 120 },
                new MenuOption {Name = Resources.Common.AsignacionFormacionComplementaria, Action = ListadosLaboralesConstantes.CreaAsignacionFormacionComplementariaViewModelName(), AccesoPermission = Common.Enums.Configuration.Permission.AccesoAsignacionFormacionComplementaria.ToString(), Father = laboralArchivoTrabajador, Weight = 130 },
                new MenuOption {Name = Resources.Common.AsignacionPlanPension, Action = ListadosLaboralesConstantes.CreaAsignacionPlanPensionViewModelName(), AccesoPermission = Common.Enums.Configuration.Permission.AccesoAsignacionPlanPension.ToString(), Father = laboralArchivoTrabajador, Weight = 140 },
                new MenuOption
                { 
                    Name = Resources.Common.ImpresosTrabajadores,
                    Action = Common.Enums.Laboral.Menus.ImpresosTrabajadores.ToString(),
                    Type = TypeMenuOption.Menu,
                    Father = laboralArchivoTrabajador,
                    Weight = 150
                },

                new MenuOption
                {
                    Name = Resources.Common.MantenimientoProfesionales, 
                    Action = ListadosLaboralesConstantes.CreaListProfesionalViewModelName(), 
                    CrudPermission = Common.Enums.Configuration.Permission.CrudTerceros.ToString(), 
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoTerceros.ToString(), 
                    Father = laboralArchivoProfesionales
                },
                new MenuOption 
                {
                    Name = Resources.Common.FacturasYOtrosDeclaradosResidentes, 
                    Action = ListadosLaboralesConstantes.CreaEditableListFacturaProfesionalResidenteViewModelName(), 
                    CrudPermission = Common.Enums.Configuration.Permission.CrudFacturasYOtrosDeclarados.ToString(), 
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoFacturasYOtrosDeclarados.ToString(), 
                    Father = laboralArchivoProfesionales
                },
                new MenuOption 
                { 
                    Name = Resources.Common.FacturasYOtrosDeclaradosNoResidentes, 
                    Action = ListadosLaboralesConstantes.CreaEditableListFacturaProfesionalNoResidenteViewModelName(), 
                    CrudPermission = Common.Enums.Configuration.Permission.CrudFacturasYOtrosDeclarados.ToString(), 
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoFacturasYOtrosDeclarados.ToString(), 
                    Father = laboralArchivoProfesionales
                },
                new MenuOption 
                {
                    Name = Resources.Common.ListadoFacturasYDocumentosConRetencion, 
                    Action = ListadosLaboralesConstantes.CreaListadoFacturasYDocumentosConRetencionViewModelName(), 
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoListadoFacturasYDocumentosConRetencion.ToString(), 
                    Father = laboralArchivoProfesionales
                },
                new MenuOption
                {
                    Name = Resources.Common.MantenimientoConvenios,
                    Action = ListadosLaboralesConstantes.CreaListConveniosViewModelName(),
                    CrudPermission = Common.Enums.Configuration.Permission.CrudConvenios.ToString(),
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoConvenios.ToString(),
                    Father = laboralArchivoConvenios,
                    Weight = 0
                },
                new MenuOption
                {
                    Name = Resources.Common.AplicarConvenioCategoria,
                    Action = ListadosLaboralesConstantes.CreaAplicarConveniosCategoriasViewModelName(),
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoActualizarConvenio.ToString(),
                    Father = laboralArchivoConvenios,
                    Weight = 10
                },
                new MenuOption
                {
                    Name = Resources.Common.ActualizarConvenioToEmpresa,
                    Action = ListadosLaboralesConstantes.CreaActualizacionConvenioEmpresaViewModelName(),
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoActualizarConvenio.ToString(),
                    Father = laboralArchivoConvenios,
                    Weight = 20
                },
                new MenuOption
                {
                    Name = Resources.Common.AsignacionConvenioEmpresa,
                    Action = ListadosLaboralesConstantes.CreaAsignacionConvenioEmpresaViewModelName(),
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoAsignacionConvenioEmpresa.ToString(),
                    Father = laboralArchivoConvenios,
                    Weight = 30
                },
                new MenuOption
                {
                    Name = Resources.Common.AsignacionConvenioCategoria,
                    Action = ListadosLaboralesConstantes.CreaAsignacionConvenioCategoriaViewModelName(),
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoAsignacionConvenio.ToString(),
                    Father = laboralArchivoConvenios,
                    Weight = 40
                },
                //72, Menus Calculos
                new MenuOption
                {
                    Name = Resources.Common.CalculoNominasPagas,
                    Action = ListadosLaboralesConstantes.CreaCalculoNominasPagasViewModelName(),
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoCalculoNominasPagas.ToString(),
                    Father = laboralProcesoNominas,
                    Weight = 1
                },
                new MenuOption
                {
                    Name = Resources.Common.RectificacionCalculos,
                    Action = ListadosLaboralesConstantes.CreaListRectificacionCalculoViewModelName(),
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoRectificacionCalculos.ToString(),
                    Father = laboralProcesoNominas,
                    Weight = 20
                },
                new MenuOption
                { 
                    Name = Resources.Common.RecibosNomina,
                    Action = ListadosLaboralesConstantes.CreaListadoReciboNominaViewModelName(),
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoRecibosNomina.ToString(),
                    Father = laboralProcesoNominas,
                    Weight = 40
                },
                new MenuOption
                { 
                    Name = Resources.Common.RecibosAnticipo,
                    Action = ListadosLaboralesConstantes.CreaListadoReciboAnticipoViewModelName(),
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoRecibosAnticipo.ToString(),
                    Father = laboralProcesoNominas,
                    Weight = 40
                },
                new MenuOption
                { 
                    Name = Resources.Common.RecibosDeFiniquito,
                    Action = ListadosLaboralesConstantes.CreaListadoReciboFiniquitoViewModelName(),
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoRecibosFiniquito.ToString(),
                    Father = laboralProcesoNominas,
                    Weight = 50
                },
                new MenuOption
                { 
                    Name = Resources.Common.RecibosDeAtraso,
                    Action = ListadosLaboralesConstantes.CreaListadoReciboAtrasoViewModelName(),
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoRecibosAtraso.ToString(),
                    Father = laboralProcesoNominas,
                    Weight = 60
                },
                new MenuOption
                { 
                    Name = Resources.Common.RecibosDeBonus,
                    Action = ListadosLaboralesConstantes.CreaListadoReciboBonusViewModelName(),
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoRecibosBonus.ToString(),
                    Father = laboralProcesoNominas,
                    Weight = 60
                },
                new MenuOption
                {
                    Name = Resources.Common.ListAtraso, 
                    Action = ListadosLaboralesConstantes.CreaListAtrasoViewModelName(), 
                    CrudPermission = Common.Enums.Configuration.Permission.CrudAtrasos.ToString(), 
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoAtrasos.ToString(), 
                    Father = laboralProcesoAtrasos,
                    Weight = 10
                },
                new MenuOption
                {
                    Name = Resources.Common.CalculoAtrasosAutomaticos, 
                    Action = ListadosLaboralesConstantes.CreaCalculoAtrasosAutomaticosViewModelName(), 
                    CrudPermission = Common.Enums.Configuration.Permission.CrudAtrasosAutomaticos.ToString(), 
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoAtrasosAutomaticos.ToString(), 
                    Father = laboralProcesoAtrasos,
                    Weight = 11
                },
                new MenuOption
                { 
                    Name = Resources.Common.CalculoBonus, 
                    Action = ListadosLaboralesConstantes.CreaCalculoBonusViewModelName(), 
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoCalculoBonus.ToString(), 
                    Father = laboralProcesoBonus,
                    Weight = 10
                },
                new MenuOption
                {
                    Name = Resources.Common.GeneracionAnticipos,
                    Action = ListadosLaboralesConstantes.CreaGeneracionAnticiposViewModelName(),
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoGeneracionAnticipos.ToString(),
                    Father = laboralProcesoDeudas,
                    Weight = 10
                },
                new MenuOption
                {
                    Name = Resources.Common.AFI, 
                    Action = Common.Enums.Laboral.Menus.AFI.ToString(),
                    Type = TypeMenuOption.Menu,
                    Father = laboralProcesoSeguridadSocial,
                    Weight = 10
                },
                new MenuOption
                {
                    Name = Resources.Common.FDI, 
                    Action = Common.Enums.Laboral.Menus.FDI.ToString(),
                    Type = TypeMenuOption.Menu,
                    Father = laboralProcesoSeguridadSocial,
                    Weight = 20
                },
                new MenuOption
                {
                    Name = Resources.Common.FIE, 
                    Action = Common.Enums.Laboral.Menus.FIE.ToString(),
                    Type = TypeMenuOption.Menu,
                    Father = laboralProcesoSeguridadSocial,
                    Weight = 30
                },
                new MenuOption
                {
                    Name = Resources.Common.CRA, 
                    Action = Common.Enums.Laboral.Menus.CRA.ToString(),
                    Type = TypeMenuOption.Menu,
                    Father = laboralProcesoSeguridadSocial,
                    Weight = 40        
                },
                new MenuOption
                {
                    Name = Resources.Common.ComplementariasBases,
                    Action = Common.Enums.Laboral.Menus.ComplementariasBases.ToString(),
                    Type = TypeMenuOption.Menu,
                    Father = laboralProcesoSeguridadSocial,
                    Weight = 50
                },
                new MenuOption
                {
                    Name = Resources.Common.CotizacionesSiltra,
                    Action = Common.Enums.Laboral.Menus.CotizacionesSiltra.ToString(),
                    Type = TypeMenuOption.Menu,
                    Father = laboralProcesoSeguridadSocial,
                    Weight = 60
                },
                new MenuOption
                {
                    Name = Resources.Common.ModelosTA,
                    Action = ListadosLaboralesConstantes.CreaModelosTAViewModelName(),
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoModelosTA.ToString(),
                    Father = laboralProcesoSeguridadSocial,
                    Weight = 100 
                },
                new MenuOption
                {
                    Name = Resources.Common.ContratosTrabajoMenu,
                    Action = Common.Enums.Laboral.Menus.Contratosdetrabajo.ToString(),
                    Type = TypeMenuOption.Menu,
                    Father = laboralProcesoSepe,
                    Weight = 10
                },
                new MenuOption
                {
                    Name = Resources.Common.CertificadosEmpresaMenu,
                    Action = Common.Enums.Laboral.Menus.CertificadosEmpresa.ToString(),
                    Type = TypeMenuOption.Menu,
                    Father = laboralProcesoSepe,
                    Weight = 20
                },
                new MenuOption 
                {
                    Name = Resources.Common.ListaDisenyoDeFormatos, 
                    Action = ListadosLaboralesConstantes.CreaListDisenyoDeFormatosAsientosContablesViewModelName(), 
                    CrudPermission = Common.Enums.Configuration.Permission.CrudDisenyoFormatos.ToString(), 
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoDisenyoFormatos.ToString(), 
                    Father = laboralProcesoGeneracionAsientoContable,
                    Weight = 10
                },
                new MenuOption 
                { 
                    Name = Resources.Common.Parametrizacion,
                    Action = ListadosLaboralesConstantes.CreaParametrizacionMasivaEnlaceContableViewModelName(),
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoParametrizacionAsientoContable.ToString(),
                    Father = laboralProcesoGeneracionAsientoContable, 
                    Weight = 20
                },
                new MenuOption 
                {
                    Name = Resources.Common.GeneracionAsiento, 
                    Action = ListadosLaboralesConstantes.CreaGeneracionAsientosContablesViewModelName(),
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoGeneracionAsientoContable.ToString(),
                    Father = laboralProcesoGeneracionAsientoContable,
                    Weight = 30
                },
                new MenuOption 
                { 
                    Name = Resources.Common.EnvioNominasAsesorDesk,
                    Action = ListadosLaboralesConstantes.CreaEnvioNominasAsesorDeskViewModelName(),
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoEnvioNominasAsesorDesk.ToString(),
                    Father = laboralProcesoAplicacionesRalrolio,
                    Weight = 10
                },
                new MenuOption 
                { 
                    Name = Resources.Common.GestionDespacho,
                    Action = ListadosLaboralesConstantes.CreaGestionDespachoViewModelName(),
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoGestionDespacho.ToString(),
                    Father = laboralProcesoAplicacionesRalrolio,
                    Weight = 20
                },
                new MenuOption 
                { 
                    Name = Resources.Common.GeneracionAsiento,
                    Action = ListadosLaboralesConstantes.CreaGeneracionAsientosContablesViewModelName(),
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoGeneracionAsientoContable.ToString(),
                    Father = laboralProcesoAplicacionesRalrolio,
                    Weight = 30
                },
                new MenuOption 
                {
                    Name = Resources.Common.AsignacionMasivaClausulas, 
                    Action = ListadosLaboralesConstantes.CreaAsignacionMasivaClausulasViewModelName(),
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoAsignacionClausualas.ToString(),
                    Father = laboralProcesoClausulas,
                    Weight = 10
                },
                new MenuOption 
                { 
                    Name = Resources.Common.MantenimientoRemesas, 
                    Action = ListadosLaboralesConstantes.CreaListRemesaViewModelName(), 
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoRemesas.ToString(), 
                    CrudPermission = Common.Enums.Configuration.Permission.CrudRemesas.ToString(),
                    Father = laboralProcesoRemesas,
                    Weight = 10
                },
                new MenuOption 
                { 
                    Name = Resources.Common.GeneracionRemesasMasivas,
                    Action = ListadosLaboralesConstantes.CreaGeneracionRemesasMasivasViewModelName(),
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoRemesas.ToString(),
                    CrudPermission = Common.Enums.Configuration.Permission.CrudRemesas.ToString(),
                    Father = laboralProcesoRemesas,
                    Weight = 20
                },
                new MenuOption 
                { 
                    Name = Resources.Common.ListadoRemesas,
                    Action = ListadosLaboralesConstantes.CreaListadoRemesasViewModelName(),
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoListadoRemesas.ToString(),
                    Father = laboralProcesoRemesas,
                    Weight = 30
                },
                new MenuOption 
                { 
                    Name = Resources.Common.GeneracionFicherosOpenBudget, 
                    Action = ListadosLaboralesConstantes.CreaGeneracionFicherosOpenBudgetViewModelName(), 
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoGeneracionFicherosOpenBudget.ToString(), 
                    Father = laboralProcesoZucchettiHR,
                    Weight = 10
                },
                new MenuOption 
                { 
                    Name = Resources.Common.GeneracionRecibosSalariales, 
                    Action = ListadosLaboralesConstantes.CreaGeneracionRecibosSalarialesViewModelName(),
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoGeneracionRecibosSalariales.ToString(),
                    Father = laboralProcesoZucchettiHR,
                    Weight = 20
                },
                new MenuOption 
                {
                    Name = Resources.Common.HrInfinity, 
                    Action = ListadosLaboralesConstantes.CreaHRInfinityViewModelName(),
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoHRInfinity.ToString(),
                    Father = laboralProcesoZucchettiHR,
                    Weight = 30
                },
                new MenuOption 
                { 
                    Name = Resources.Common.TraduccionCodigosOpenBudget, 
                    Action = ListadosLaboralesConstantes.CreaTraduccionCodigosOpenBudgetViewModelName(), 
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoTraduccionCodigosOpenBudget.ToString(), 
                    Father = laboralProcesoZucchettiHR,
                    Weight = 40
                },
                new MenuOption
                { 
                    Name = Resources.Common.FLC,
                    Action = Common.Enums.Laboral.Menus.FLC.ToString(),
                    Type = TypeMenuOption.Menu,
                    Father = laboralProcesoFundacionesAportacion,
                    Weight = 10
                },
                new MenuOption 
                { 
                    Name = Resources.Common.FPH,
                    Action = Common.Enums.Laboral.Menus.FPH.ToString(),
                    Type = TypeMenuOption.Menu,
                    Father = laboralProcesoFundacionesAportacion,
                    Weight = 20
                },
                new MenuOption 
                { 
                    Name = Resources.Common.MenuAportacionPlanPension,
                    Action = Common.Enums.Laboral.Menus.MenuAportacionPlanPension.ToString(),
                    Type = TypeMenuOption.Menu,
                    Father = laboralProcesoFundacionesAportacion,
                    Weight = 30
                },
                new MenuOption
                {
                    Name = Resources.Common.ComunicacionCese,
                    Action = ListadosLaboralesConstantes.CreaComunicacionCeseViewModelName(),
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoComunicacionCese.ToString(),
                    Father = laboralProcesoModelosTipo
                },
                new MenuOption 
                { 
                    Name = Resources.Common.DemandaSMAC, 
                    Action = ListadosLaboralesConstantes.CreaDemandaSMACViewModelName(),
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoDemanSMAC.ToString(),
                    Father = laboralProcesoModelosTipo
                },
                //75, Menu Listados
                new MenuOption
                {
                    Name = Resources.Common.ResumenDeNomina,
                    Action = ListadosLaboralesConstantes.CreaListadoResumenNominaViewModelName(),
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoResumenNomina.ToString(),
                    Father = laboralListadosNominaFiniquitoMes,
                },
                new MenuOption
                {
                    Name = Resources.Common.DetalleDeNomina, 
                    Action = ListadosLaboralesConstantes.CreaListadoDetalleNominaViewModelName(),
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoDetalleNomina.ToString(),
                    Father = laboralListadosNominaFiniquitoMes,
                },
                new MenuOption 
                {
                    Name = Resources.Common.CuadroConceptosSalariales, 
                    Action = ListadosLaboralesConstantes.CreaListadoCuadroConceptoSalarialViewModelName(),
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoCuadroConceptosSalariales.ToString(),
                    Father = laboralListadosNominaFiniquitoMes,
                },
                new MenuOption 
                {
                    Name = Resources.Common.PlantillaListadoDeCalculos, 
                    Action = ListadosLaboralesConstantes.CreaListPlantillasListadoDeCalculosViewModelName(), 
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoPlantillaListadoDeCalculos.ToString(), 
                    Father = laboralListadosCalculosDefinidos,
                    Weight = 10
                },
                new MenuOption 
                {
                    Name = Resources.Common.ListadoPlantillaListadoDeCalculos, 
                    Action = ListadosLaboralesConstantes.CreaListadoPlantillaDeCalculosViewModelName(), 
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoListadoPlantillaDeCalculos.ToString(), 
                    Father = laboralListadosCalculosDefinidos,
                    Weight = 20
                },
                new MenuOption 
                {
                    Name = Resources.Common.ListadoDatosRegistroRetributivo, 
                    Action = ListadosLaboralesConstantes.CreaListadoDatosRegistroRetributivoViewModelName(), 
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoDatosListadoRetributivo.ToString(), 
                    Father = laboralListadosRegistroRetributivo,
                    Weight = 10
                },
                new MenuOption 
                {
                    Name = Resources.Common.ListadoRegistroRetributivo, 
                    Action = ListadosLaboralesConstantes.CreaListadoRegistroRetributivoViewModelName(), 
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoListadoRetributivo.ToString(),
                    Father = laboralListadosRegistroRetributivo,
                    Weight = 20
                },

                //74, Menu Listados IRPF
                new MenuOption
                { 
                    Name = Resources.Common.ListadoPorcentajeIRPF, 
                    Action = ListadosLaboralesConstantes.CreaListadoPorcentajeIRPFViewModelName(), 
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoListadoPorcentajesIRPF.ToString(),  
                    Father = laboralIRPFListadosIrpf
                },
                new MenuOption
                { 
                    Name = Resources.Common.LiquidacionesCalculadas,
                    Action = ListadosLaboralesConstantes.CreaListLiquidacionesCalculadasViewModelName(),
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoLiquidacionesCalculadas.ToString(),
                    Father = laboralIRPFListadosIrpf
                },
                new MenuOption
                { 
                    Name = Resources.Common.TituloListadoAcumuladosTrabajadores, 
                    Action = ListadosLaboralesConstantes.CreaListAcumuladoIRPFEmpresaViewModelName(),
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoListadoAcumuladosEmpresa.ToString(),
                    Father = laboralIRPFListadosIrpf
                },
                new MenuOption 
                {
                    Name = Resources.Common.ListadoDetalleAcumuladosTrabajadores, 
                    Action = ListadosLaboralesConstantes.CreaListadoAcumuladoIRPFViewModelName(), 
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoListadoDetallesAcumuladosTrabajadores.ToString(), 
                    Father = laboralIRPFListadosIrpf
                },
                new MenuOption 
                {
                    Name = Resources.Common.ListadoAcumuladosActividadesEconomicas, 
                    Action = ListadosLaboralesConstantes.CreaListadoAcumuladosActividadesEconomicasViewModelName(),
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoListadoAcumuladosActividadesEconomicas.ToString(),
                    Father = laboralIRPFListadosIrpf
                },
                new MenuOption 
                {
                    Name = Resources.Common.ListadoDetalleActividadesEconomicas, 
                    Action = ListadosLaboralesConstantes.CreaListadoDetalleActividadesEconomicasViewModelName(),
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoListadoDetalleActividadesEconomicas.ToString(),
                    Father = laboralIRPFListadosIrpf
                },
                new MenuOption 
                {
                    Name = Resources.Common.ListadoDatosModelo111, 
                    Action = ListadosLaboralesConstantes.CreaListadoDatosModelo111ViewModelName(), 
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoListadoModelo111.ToString(), 
                    Father = laboralIRPFListadosIrpf
                },
                new MenuOption 
                { 
                    Name = Resources.Common.ListadoDatosModelo216,
                    Action = ListadosLaboralesConstantes.CreaListadoDatosModelo216ViewModelName(),
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoListadoModelo216.ToString(),
                    Father = laboralIRPFListadosIrpf
                },
                new MenuOption
                {
                    Name = Resources.Common.ListadoObligacionesFiscales, 
                    Action = ListadosLaboralesConstantes.CreaListadoObligacionesFiscalesViewModelName(), 
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoListadoObligacionesFiscales.ToString(), 
                    Father = laboralIRPFListadosIrpf
                },
                new MenuOption 
                {
                    Name = Resources.Common.ListadoEstadoLiquidacionesFiscales, 
                    Action = ListadosLaboralesConstantes.CreaListadoEstadoLiquidacionesFiscalesViewModelName(), 
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoListadoEstadoLiquidacionesFiscales.ToString(), 
                    Father = laboralIRPFListadosIrpf
                },

                //77, Tablas Varias
                new MenuOption 
                {
                    Name = Resources.Common.MutuasAccidente,
                    Action = ListadosLaboralesConstantes.CreaEditableListMutuasAccidenteViewModelName(),
                    CrudPermission = Common.Enums.Configuration.Permission.CrudMutuasAccidente.ToString(),
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoMutuasAccidente.ToString(),
                    Father = laboralTablasVarias
                },
                new MenuOption 
                { 
                    Name = Resources.Common.AgenciasInem, 
                    Action = ListadosLaboralesConstantes.CreaEditableListAgenciasINEMViewModelName(), 
                    CrudPermission = Common.Enums.Configuration.Permission.CrudAgenciasINEM.ToString(), 
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoAgenciasINEM.ToString(), 
                    Father = laboralTablasVarias
                },
                new MenuOption 
                { 
                    Name = Resources.Common.CodigosCno,
                    Action = ListadosLaboralesConstantes.CreaListClasificacionCNOViewModelName(), 
                    CrudPermission = Common.Enums.Configuration.Permission.CrudCodigosCNO.ToString(), 
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoCodigosCNO.ToString(),  
                    Father = laboralTablasVarias
                },
                new MenuOption 
                { 
                    Name = Resources.Common.AdministracionesHacienda, 
                    Action = ListadosLaboralesConstantes.CreaEditableListAdministracionesHaciendaViewModelName(),
                    CrudPermission = Common.Enums.Configuration.Permission.CrudAdministracionesHacienda.ToString(), 
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoAdministracionesHacienda.ToString(), 
                    Father = laboralTablasVarias
                },
                new MenuOption 
                { 
                    Name = Resources.Common.Epigrafes,
                    Action = ListadosLaboralesConstantes.CreaEditableListEpigrafesViewModelName(), 
                    CrudPermission = Common.Enums.Configuration.Permission.CrudEpigrafesLicenciaFiscal.ToString(), 
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoEpigrafesLicenciaFiscal.ToString(), 
                    Father = laboralTablasVarias
                },
                new MenuOption 
                {
                    Name = Resources.Common.Bancos, 
                    Action = ListadosLaboralesConstantes.CreaEditableListBancosViewModelName(), 
                    CrudPermission = Common.Enums.Configuration.Permission.CrudBancos.ToString(), 
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoBancos.ToString(), 
                    Father = laboralTablasVarias
                },
                new MenuOption 
                { 
                    Name = Resources.Common.Provincias,
                    Action = ListadosLaboralesConstantes.CreaListProvinciaViewModelName(), 
                    CrudPermission = Common.Enums.Configuration.Permission.CrudProvincias.ToString(), 
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoProvincias.ToString(), 
                    Father = laboralTablasVarias,
                },
                new MenuOption
                {
                    Name = Resources.Common.Paises,
                    Action = ListadosLaboralesConstantes.CreaEditableListPaisesViewModelName(), 
                    CrudPermission = Common.Enums.Configuration.Permission.CrudPaises.ToString(), 
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoPaises.ToString(), 
                    Father = laboralTablasVarias
                },
                new MenuOption
                { 
                    Name = Resources.Common.PuestosTrabajo, 
                    Action = ListadosLaboralesConstantes.CreaEditableListPuestosDeTrabajoViewModelName(), 
                    CrudPermission = Common.Enums.Configuration.Permission.CrudPuestoTrabajo.ToString(), 
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoPuestoTrabajo.ToString(), 
                    Father = laboralTablasVarias
                },
                new MenuOption
                {
                    Name = Resources.Common.Formulas,
                    Action = ListadosLaboralesConstantes.CreaListFormulaViewModelName(),
                    CrudPermission = Common.Enums.Configuration.Permission.CrudFormula.ToString(),
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoFormula.ToString(),
                    Father = laboralTablasVarias
                },
                new MenuOption
                {
                    Name = Resources.Common.TiposAnotacion,
                    Action = ListadosLaboralesConstantes.CreaEditableListTipoAnotacionViewModelName(),
                    CrudPermission = Common.Enums.Configuration.Permission.CrudTipoAnotacion.ToString(),
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoTipoAnotacion.ToString(),
                    Father = laboralTablasVarias
                },
                new MenuOption
                {
                    Name = Resources.Common.Anotaciones,
                    Action = ListadosLaboralesConstantes.CreaEditableListAnotacionViewModelName(),
                    CrudPermission = Common.Enums.Configuration.Permission.CrudAnotacion.ToString(),
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoAnotacion.ToString(),
                    Father = laboralTablasVarias
                },
                new MenuOption
                {
                    Name = Resources.Common.FormatoNombreDocumentos,
                    Action = ListadosLaboralesConstantes.CreaListFormatoNombreDocumentosViewModelName(),
                    CrudPermission = Common.Enums.Configuration.Permission.CrudFormatoNombreDocumentos.ToString(),
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoFormatoNombreDocumentos.ToString(),
                    Father = laboralTablasVarias
                },

                //84 Menu Video tutoriales 
                //Empresa
                new MenuOption 
                {
                    Name = Resources.Common.CreacionEmpresa,
                    Action = ListadosLaboralesConstantes.CreaVideoTutorialViewModelName(),
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoVideoTutoriales.ToString(),
                    Father = laboralVideoTutorialEmpresas 
                },
                new MenuOption                
                {
                    Name =  Resources.Common.CreacionEliminacionCentro,
                    Action = ListadosLaboralesConstantes.CreaVideoTutorialViewModelName(),
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoVideoTutoriales.ToString(),
                    Father = laboralVideoTutorialEmpresas
                },
                new MenuOption 
                {
                    Name = Resources.Common.DefinicionPagasExtra,
                    Action = ListadosLaboralesConstantes.CreaVideoTutorialViewModelName(),
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoVideoTutoriales.ToString(),
                    Father = laboralVideoTutorialEmpresas 
                },
                new MenuOption 
                { 
                    Name = Resources.Common.DefinicionGarantiasIT,
                    Action = ListadosLaboralesConstantes.CreaVideoTutorialViewModelName(),
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoVideoTutoriales.ToString(),
                    Father = laboralVideoTutorialEmpresas
                },
                new MenuOption 
                { 
                    Name = Resources.Common.DefinicionAntiguedad,
                    Action = ListadosLaboralesConstantes.CreaVideoTutorialViewModelName(), 
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoVideoTutoriales.ToString(),
                    Father = laboralVideoTutorialEmpresas 
                },
                //Trabajador           
                new MenuOption 
                { 
                    Name = Resources.Common.CreacionTrabajador, 
                    Action = ListadosLaboralesConstantes.CreaVideoTutorialViewModelName(),  
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoVideoTutoriales.ToString(),
                    Father = laboralVideoTutorialTrabajadores 
                },
                new MenuOption 
                { 
                    Name =  Resources.Common.AltaEmbargo,    
                    Action = ListadosLaboralesConstantes.CreaVideoTutorialViewModelName(),  
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoVideoTutoriales.ToString(),
                    Father = laboralVideoTutorialTrabajadores 
                },       
                new MenuOption 
                { 
                    Name =  Resources.Common.CalculoFiniquito,                    
                    Action = ListadosLaboralesConstantes.CreaVideoTutorialViewModelName(),
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoVideoTutoriales.ToString(),
                    Father = laboralVideoTutorialTrabajadores 
                },
                new MenuOption 
                { 
                    Name =  Resources.Common.CreacionSalariosTramitacion,   
                    Action = ListadosLaboralesConstantes.CreaVideoTutorialViewModelName(),
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoVideoTutoriales.ToString(),
                    Father = laboralVideoTutorialTrabajadores 
                },
                new MenuOption
                { 
                    Name = Resources.Common.Autonomo,    
                    Action = ListadosLaboralesConstantes.CreaVideoTutorialViewModelName(), 
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoVideoTutoriales.ToString(),
                    Father = laboralVideoTutorialTrabajadores 
                },
                new MenuOption 
                {
                    Name = Resources.Common.IntroduccionFacturasProfesionales, 
                    Action = ListadosLaboralesConstantes.CreaVideoTutorialViewModelName(), 
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoVideoTutoriales.ToString(),
                    Father = laboralVideoTutorialTrabajadores
                },
                //Convenios
                new MenuOption
                {
                    Name = Resources.Common.CreacionConvenio,
                    Action = ListadosLaboralesConstantes.CreaVideoTutorialViewModelName(), 
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoVideoTutoriales.ToString(),
                    Father = laboralVideoTutorialConvenios 
                },
                new MenuOption
                { 
                    Name = Resources.Common.ActualizacionConvenio,
                    Action = ListadosLaboralesConstantes.CreaVideoTutorialViewModelName(), 
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoVideoTutoriales.ToString(),
                    Father = laboralVideoTutorialConvenios 
                },
                //Asientos
                new MenuOption
                {
                    Name = Resources.Common.AsientosContable,
                    Action = ListadosLaboralesConstantes.CreaVideoTutorialViewModelName(),
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoVideoTutoriales.ToString(),
                    Father = laboralVideoTutorialAsientosContables
                },
                //Listados
                new MenuOption 
                { 
                    Name = Resources.Common.RegistroRetributivoVideo, 
                    Action = ListadosLaboralesConstantes.CreaVideoTutorialViewModelName(), 
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoVideoTutoriales.ToString(),
                    Father = laboralVideoTutorialListados 
                },
                new MenuOption
                {
                    Name = Resources.Common.VideoPortalAsesor,
                    Action = ListadosLaboralesConstantes.CreaVideoTutorialViewModelName(), 
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoVideoTutoriales.ToString(),
                    Father = laboralVideoTutorialPortalAsesor 
                },
                new MenuOption
                { 
                    Name = Resources.Common.VideoNetContrata,
                    Action = ListadosLaboralesConstantes.CreaVideoTutorialViewModelName(), 
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoVideoTutoriales.ToString(),
                    Father = laboralVideoTutorialNetContrata 
                },
                 new MenuOption
                { 
                    Name = Resources.Common.VideoClockin,
                    Action = ListadosLaboralesConstantes.CreaVideoTutorialViewModelName(), 
                    AccesoPermission = Common.Enums.Configuration.Permission.AccesoVideoTutoriales.ToString(),
                    Father = laboralVideoTutorialClockin 
                }


            });

            // Looks up the same node as laboralArchivoConvenios, again by name, so it needs the
            // same uniqueness.
            var laboralProcesoConveniosCategorias = listaMenu.Single(x => x.Name == Resources.Common.ConveniosCategorias);

            // Weight 50 places it after the fixed Convenios items, which use 0 to 40.
            var suscripcionConvenios = new MenuOption
              {
                  Name = Resources.Common.SuscripcionConvenios,
                  Action = ListadosLaboralesConstantes.CreaSuscripcionConveniosViewModelName(),
                  AccesoPermission = Common.Enums.Configuration.Permission.AccesoSuscripcionConvenios.ToString(),
                  Father = laboralProcesoConveniosCategorias,
                  Weight = 50
              };

            // Added in every configuration, after the whole AddRange. It has an access permission
            // but no CRUD permission and no Type.
            lstLaboralOptions.Add(suscripcionConvenios);

            // This option is also added only in testing. Its variable name repeats the one used in
            // the second level, but it creates the DescargarConvenios option under
            // ConveniosCategorias.
            if (ConfigManager.IsTesting())
            {
                // Weight 60 places it after SuscripcionConvenios at 50. Like the testing option of
                // the second level, it sets neither a permission nor a Type.
                var mantenimientoClientesNetContrata = new MenuOption
                {
                    Name = Resources.Common.DescargarConvenios,
                    Action = ListadosLaboralesConstantes.CreaDescargarConvenioServidorWebViewModelName(),
                    Father = laboralProcesoConveniosCategorias,
                    Weight = 60
                };

                // Appended after SuscripcionConvenios. Both reach the caller only when listaMenu
                // is replaced at the end of this method.
                lstLaboralOptions.Add(mantenimientoClientesNetContrata);
            }

            // Added only when this installation setting is on. Weight 110 fits it into the gap
            // between EstimacionDeCosteSalarial (100) and AltasMasivasTrabajadores (120) under
            // Trabajadores.
            if (ConfigManager.ImportacionIncidenciaControlHorarioAppExterna())
            {
                // The parent is laboralArchivoTrabajador from the first lookups in this method.
                // The option has an access permission and no CRUD permission.
                var importacionIncidencias = new MenuOption
               {
                   Name = Resources.Common.ImportacionIncidencias,
                   Action = ListadosLaboralesConstantes.CreaImportacionIncidenciasViewModelName(),
                   AccesoPermission = Common.Enums.Configuration.Permission.AccesoImportacionIncidencias.ToString(),
                   Father = laboralArchivoTrabajador,
                   Weight = 110
               };

                // Appended after ImpresosTrabajadores in list order, even though its Weight of 110
                // is lower than that submenu's 150.
                lstLaboralOptions.Add(importacionIncidencias);
            }

            // Has to run under the same condition as the second-level block. If JaltaTo() were
            // true here but the parent were missing, Single would throw.
            if (ConfigManager.JaltaTo())
            {
                // A new instance, separate from the second-level node of the same name, which
                // becomes its Father below.
                var documentacionAdicional = new MenuOption();
                // This option goes only into lstLaboralOptions, while the lookup just below
                // searches listaMenu, so setting this Name first does not disturb that search.
                documentacionAdicional.Name = Common.Enums.Laboral.Menus.DocumentacionAdicional.ToString();
                // As on the second-level node, no AccesoPermission or CrudPermission is set, so
                // neither node carries a permission.
                documentacionAdicional.Action = ListadosLaboralesConstantes.DocumentacionAdicionalViewModel;
                // The lookup runs on listaMenu, which still holds the second-level node with this
                // name. The child added below is not yet in that list, so Single finds exactly one
                // match.
                documentacionAdicional.Father = listaMenu.Single(x => x.Name == Common.Enums.Laboral.Menus.DocumentacionAdicional.ToString());
                // Type is OptionMenu here, while its parent uses Menu. The child carries the same
                // name and Action as its parent.
                documentacionAdicional.Type = TypeMenuOption.MenuOption;
                // It is the only child of its parent in the shown code, so no sibling's Weight is
                // compared with this 70.
                documentacionAdicional.Weight = 70;
                // After this, two options in the list share the DocumentacionAdicional Name. The
                // fourth and fifth levels never search for that Name, so Single does not fail on
                // it. A later lookup of it would find two matches and throw.
                lstLaboralOptions.Add(documentacionAdicional);
            }
            
            // Replaces the caller's list with the copy that includes the third level.
            listaMenu = lstLaboralOptions;
        }

        /// <summary>
        /// Adds the fourth level under the Seguridad Social, SEPE, pension and worker-prints
        /// submenus created by the third level.
        /// </summary>
        private static void FillMenuOptionsLaboralFourLevel(ref IList<MenuOption> listaMenu)
        {
            // The variable is named laboralExterno, but it holds the CotizacionesSiltra node. The
            // five submenus at the end of this list hang from it.
            var laboralExterno = listaMenu.Single(x => x.Name == Resources.Common.CotizacionesSiltra);
            // AFI gets two leaves at Weights 10 and 20, both gated by
            // AccesoGeneracionMovimientosAFI.
            var laboralAFI = listaMenu.Single(x => x.Name == Resources.Common.AFI);
            // FDI gets one leaf at Weight 10, GeneracionFicheroDocumentosINSS.
            var laboralFDI = listaMenu.Single(x => x.Name == Resources.Common.FDI);
            // FIE gets one leaf at Weight 10, LecturaFicherosINSSEmpresa.
            var laboralFIE = listaMenu.Single(x => x.Name == Resources.Common.FIE);
            // CRA gets one leaf at Weight 10, GeneracionFicherosCRA.
            var laboralCRA = listaMenu.Single(x => x.Name == Resources.Common.CRA);
            // laboralCBT holds the ComplementariasBases submenu. It gets one leaf,
            // GeneracionComplementariasBases at Weight 10.
            var laboralCBT = listaMenu.Single(x => x.Name == Resources.Common.ComplementariasBases);
            // ContratosTrabajoMenu gets five leaves without a Weight. The single and mass contract
            // options share one access permission, and the two contract extension options share
            // another.
            var laboralContratoTrabajo = listaMenu.Single(x => x.Name == Resources.Common.ContratosTrabajoMenu);
            // CertificadosEmpresaMenu gets four leaves: GeneracionIndividual and GeneracionMasiva,
            // both at Weight 20, then 30 and 40. Only ListProcedimientoERE also has a CRUD
            // permission.
            var laboralCertificadosEmpresa = listaMenu.Single(x => x.Name == Resources.Common.CertificadosEmpresaMenu);
            // MenuAportacionPlanPension was created by the third level under
            // FundacionesAportacion. It gets three leaves at Weights 20, 30 and 40.
            var laboralAportacionPlanPension = listaMenu.Single(x => x.Name == Resources.Common.MenuAportacionPlanPension);
            // ImpresosTrabajadores gets five leaves at Weights 10, 20, 30, 30 and 40.
            // NotificacionCesePropuestaLiquidacion and AmpliacionDisminucionJornada share 30.
            var laboralImpresosTrabajadores = listaMenu.Single(x => x.Name == Resources.Common.ImpresosTrabajadores);


            // Contract-related leaves below are added without a Weight, so their order among
            // siblings depends on the property's default and on how equal weights are handled.
            var lstLaboralOptions = listaMenu.ToList();
            // The five Siltra containers at the end of this list get Type Menu and an Action from
            // the Menus enum. The fifth level matches four of those Actions and finds
            // OtrasOpciones by Name, so changing either field here means changing the matching
            // lookup.
            lstLaboralOptions.AddRange(new List<MenuOption>()
            {
                //71, Menu Impresos
                //Trabajador
                //54 Registro de Jornadas
                new MenuOption { Name = Resources.Common.RegistroDeJornadas, Action = ListadosLaboralesConstantes.CreaListadoRegistroDeJornadasViewModelName(), AccesoPermission = Common.Enums.Configuration.Permission.AccesoRegistroJornadas.ToString(), Father = laboralImpresosTrabajadores, Weight = 10},
                //60 Impuesto Sociedades
                new MenuOption { Name = Resources.Common.ImpuestoDeSociedades, Action = ListadosLaboralesConstantes.CreaListadoDeTrabajadoresEnImpuestoDeSociedadesViewModelName(), AccesoPermission = Common.Enums.Configuration.Permission.AccesoImpuestoSociedades.ToString(), Father = laboralImpresosTrabajadores, Weight = 20},
                //74 Notificacion de Cese, Propuesta de Liquidacion
                new MenuOption { Name = Resources.Common.NotificacionCesePropuestaLiquidacion, Action = ListadosLaboralesConstantes.CreaNotificacionCesePropuestaLiquidacionViewModelName(), AccesoPermission = Common.Enums.Configuration.Permission.AccesoNotificacionCesePropuestaLiquidacion.ToString(), Father = laboralImpresosTrabajadores, Weight = 30},
                //77 Ampliacion y disminucion Jornada
                new MenuOption { Name = Resources.Common.AmpliacionDisminucionJornada, Action = ListadosLaboralesConstantes.CreaAmpliacionDisminucionJornadaViewModelName(), AccesoPermission = Common.Enums.Configuration.Permission.AccesoAmpliacionDisminucionJornada.ToString(), Father = laboralImpresosTrabajadores, Weight = 30},
                //78 Fin Contrato
                new MenuOption { Name = Resources.Common.FinContrato, Action = ListadosLaboralesConstantes.CreaFinContratoViewModelName(), AccesoPermission = Common.Enums.Configuration.Permission.AccesoFinContrato.ToString(), Father = laboralImpresosTrabajadores, Weight = 40},
                //Seguridad Social
                //Generacion de movimientos de afiliacion
                new MenuOption { Name = Resources.Common.GeneracionMovimientosDeAfiliacion, Action = ListadosLaboralesConstantes.CreaGeneracionMovimientosDeAfiliacionViewModelName(), AccesoPermission = Common.Enums.Configuration.Permission.AccesoGeneracionMovimientosAFI.ToString(), Father = laboralAFI, Weight = 10},
                //57 AFI                
                new MenuOption { Name = Resources.Common.GeneracionFicheroMovimientosDeAfiliacion, Action = ListadosLaboralesConstantes.CreaGeneracionFicheroMovimientoAfiliacionViewModelName(), AccesoPermission = Common.Enums.Configuration.Permission.AccesoGeneracionMovimientosAFI.ToString(), Father = laboralAFI, Weight = 20},
                //FDI                
                new MenuOption { Name = Resources.Common.GeneracionFicheroDocumentosINSS, Action = ListadosLaboralesConstantes.CreaGeneracionFicheroDocumentoINSSViewModelName(), AccesoPermission = Common.Enums.Configuration.Permission.AccesoGeneracionFicherosDocumentoINSS.ToString(), Father = laboralFDI, Weight = 10},
                //FIE
                //19 Lectura de ficheros (FDI/FAT) de empresa
                new MenuOption { Name = Resources.Common.LecturaFicherosINSSEmpresa, Action = ListadosLaboralesConstantes.CreaLecturaFicherosINSSEmpresaViewModelName(), AccesoPermission = Common.Enums.Configuration.Permission.AccesoLecturaFicherosINSSEmpresa.ToString(), Father = laboralFIE, Weight = 10},
                //CRA
                //25 Generacion de ficheros CRA
                new MenuOption { Name = Resources.Common.GeneracionFicherosCRA, Action = ListadosLaboralesConstantes.CreaFicheroCRAViewModelName(), AccesoPermission = Common.Enums.Configuration.Permission.AccesoGeneracionFicherosCRA.ToString(), Father = laboralCRA, Weight = 10},

                //Certificados Empresa de Periodos de Ocupacion Cotizada
                //1 Individual
                new MenuOption { Name = Resources.Common.GeneracionIndividual, Action = ListadosLaboralesConstantes.CreaCertificadoEmpresaViewModelName(), AccesoPermission = Common.Enums.Configuration.Permission.AccesoGeneracionCertificadosEmpresa.ToString(), Father = laboralCertificadosEmpresa, Weight = 20},
                 //13 Masivo
                new MenuOption { Name = Resources.Common.GeneracionMasiva, Action = ListadosLaboralesConstantes.CreaCertificadoEmpresaMasivoViewModelName(), AccesoPermission = Common.Enums.Configuration.Permission.AccesoGeneracionCertificadosEmpresa.ToString(), Father = laboralCertificadosEmpresa, Weight = 20},

                //14 Periodos a Actividad (XML)
                new MenuOption { Name = Resources.Common.PeriodosaActividad, Action = ListadosLaboralesConstantes.CreaPeriodosaActividadXMLViewModelName(), AccesoPermission = Common.Enums.Configuration.Permission.AccesoGeneracionPeriodosActividad.ToString(), Father = laboralCertificadosEmpresa, Weight = 30},
                //15 Listado Procedimientos ERE
                new MenuOption { Name = Resources.Common.ListProcedimientoERE, Action = ListadosLaboralesConstantes.CreaListProcedimientoEREViewModelName() , AccesoPermission = Common.Enums.Configuration.Permission.AccesoProcedimientosERE.ToString(), CrudPermission = Common.Enums.Configuration.Permission.CrudProcedimientosERE.ToString(), Father = laboralCertificadosEmpresa, Weight = 40},
                //Aportacion Plan de Pension
                //12 Consulta, Generacion y Modificacion de aportaciones a plan de pension
                new MenuOption { Name = Resources.Common.ListadoAportacionesPlanPension, Action = ListadosLaboralesConstantes.CreaListadoPlanPensionViewModelName(), AccesoPermission = Common.Enums.Configuration.Permission.AccesoListadoPlanPension.ToString(), Father = laboralAportacionPlanPension, Weight = 20},
                //20 Consulta, Generacion y Modificacion de aportaciones a plan de pension (CAIXA)
                new MenuOption { Name = Resources.Common.ListadoAportacionesCAIXAPlanPension, Action = ListadosLaboralesConstantes.CreaListadoPlanPensionCAIXAViewModelName(), AccesoPermission = Common.Enums.Configuration.Permission.AccesoListadoPlanPensionCAIXA.ToString(), Father = laboralAportacionPlanPension, Weight = 30},
                //27 Listado G1 Geroa
                new MenuOption { Name = Resources.Common.ListadoG1Geroa, Action = ListadosLaboralesConstantes.CreaListadoG1GeroaViewModelName(), AccesoPermission = Common.Enums.Configuration.Permission.AccesoListadoG1Geroa.ToString(), Father = laboralAportacionPlanPension, Weight = 40},
                //Menu SEPE
                //Contratos de trabajo
                //70 Generacion de contrato de trabajo
                new MenuOption { Name = Resources.Common.ContratosTrabajoContrata, Action = ListadosLaboralesConstantes.CreaContratoTrabajoViewModelName(), AccesoPermission = Common.Enums.Configuration.Permission.AccesoGeneracionContratosTrabajo.ToString(), Father = laboralContratoTrabajo},
                //70 Generacion de contrato de trabajo Masivo
                new MenuOption { Name = Resources.Common.ContratosTrabajoContrataMasivo, Action = ListadosLaboralesConstantes.CreaContratoTrabajoMasivoViewModelName(), AccesoPermission = Common.Enums.Configuration.Permission.AccesoGeneracionContratosTrabajo.ToString(), Father = laboralContratoTrabajo},
                //62 Generacion de Prorroga de Contrato
                new MenuOption { Name = Resources.Common.GeneracionProrrogaContrato, Action = ListadosLaboralesConstantes.CreaGeneracionProrrogaContratoViewModelName(), AccesoPermission = Common.Enums.Configuration.Permission.AccesoGeneracionProrrogasContrato.ToString(), Father = laboralContratoTrabajo},
                //67 Comunicacion de Prorroga de Contrato
                new MenuOption { Name = Resources.Common.ComunicacionProrrogaContrato, Action = ListadosLaboralesConstantes.CreaComunicacionProrrogaContratoViewModelName(), AccesoPermission = Common.Enums.Configuration.Permission.AccesoGeneracionProrrogasContrato.ToString(), Father = laboralContratoTrabajo},
                //Llamamiento por Contrato Fijo-Discentinuo
                new MenuOption { Name = Resources.Common.LlamamientoFijoDiscontinuo, Action = ListadosLaboralesConstantes.CreaLlamamientoFijoDiscontinuoViewModelName(), AccesoPermission = Common.Enums.Configuration.Permission.AccesoLlamamientoFijoDiscontinuo.ToString(), Father = laboralContratoTrabajo},

                //GeneracionComplementariasBases
                new MenuOption { Name = Resources.Common.GeneracionComplementariasBases, Action = ListadosLaboralesConstantes.CreaGeneracionComplementariasBases(), AccesoPermission = Common.Enums.Configuration.Permission.AccesoGeneracionComplementariasBases.ToString(), Father = laboralCBT, Weight = 10},

                //Fichero Bases                
                new MenuOption { Name = Resources.Common.FicheroBases, Action = Common.Enums.Laboral.Menus.FicheroBases.ToString(), Type = TypeMenuOption.Menu, Father = laboralExterno},
                new MenuOption { Name = Resources.Common.DocumentosBorrador, Action = Common.Enums.Laboral.Menus.DocumentosBorrador.ToString(), Type = TypeMenuOption.Menu, Father = laboralExterno},
                new MenuOption { Name = Resources.Common.DocumentosConsolidados, Action = Common.Enums.Laboral.Menus.DocumentosConsolidados.ToString(), Type = TypeMenuOption.Menu, Father = laboralExterno},
                new MenuOption { Name = Resources.Common.SolicitudesyLecturas, Action = Common.Enums.Laboral.Menus.SolicitudesyLecturas.ToString(), Type = TypeMenuOption.Menu, Father = laboralExterno},
                new MenuOption { Name = Resources.Common.OtrasOpciones, Action = Common.Enums.Laboral.Menus.OtrasOpciones.ToString(), Type = TypeMenuOption.Menu, Father = laboralExterno,}
            });


            // Replaces the caller's list with the copy that includes the fourth level.
            listaMenu = lstLaboralOptions;
        }

        /// <summary>
        /// Adds the fifth level: leaves under the Siltra submenus and under the FLC and FPH nodes.
        /// </summary>
        private static void FillMenuOptionsLaboralFiveLevel(ref IList<MenuOption> listaMenu)
        {
            // These four nodes are found by Action, which the fourth level set from the enum
            // string. The last three are found by resource Name, so each must be unique in its own
            // field.
            var laboralExterno = listaMenu.Single(x => x.Action == Common.Enums.Laboral.Menus.FicheroBases.ToString());
            // This laboralExterno is the FicheroBases submenu, not the CotizacionesSiltra node
            // held by the variable of the same name in the fourth level; each variable is local to
            // its method. The submenu gets two leaves. The match also covers other modules'
            // options, so no other option may carry this Action.
            var laboralDocBorrador = listaMenu.Single(x => x.Action == Common.Enums.Laboral.Menus.DocumentosBorrador.ToString());
            // DocumentosBorrador gets two leaves, LecturaFicherosRNTPendientes and
            // LecturaFicherosDCL.
            var laboralDocConsolidado = listaMenu.Single(x => x.Action == Common.Enums.Laboral.Menus.DocumentosConsolidados.ToString());
            // SolicitudesyLecturas gets five leaves: three request-file generators and two
            // readers.
            var laboralSolicitudesLecturas = listaMenu.Single(x => x.Action == Common.Enums.Laboral.Menus.SolicitudesyLecturas.ToString());
            // OtrasOpciones is found by Name, while the other Siltra submenus are found by Action.
            // Either field works only while its value is unique in the list.
            var laboralOtrasOpciones = listaMenu.Single(x => x.Name == Resources.Common.OtrasOpciones);
            // FLC was added by the third level under FundacionesAportacion. It is found here by
            // Name and gets one leaf, ModeloFLCEstatal.
            var modeloFLC = listaMenu.Single(x => x.Name == Resources.Common.FLC);
            // FPH, also from the third level, gets one leaf, ModeloFPHIB.
            var modeloFPH = listaMenu.Single(x => x.Name == Resources.Common.FPH);


            // Another shallow copy, so the parent objects found above are the same instances in
            // the new list.
            var lstLaboralOptions = listaMenu.ToList();
            // Seventeen leaves are appended: two under FicheroBases, two under DocumentosBorrador,
            // two under DocumentosConsolidados, five under SolicitudesyLecturas, four under
            // OtrasOpciones, and one each under FLC and FPH. None sets a Weight, a Type or a CRUD
            // permission; each carries only an access permission.
            lstLaboralOptions.AddRange(new List<MenuOption>()
            {
                //11 Envio, Generacion y Modificacion del fichero de bases a la TGSS los <trabajador> en alta Borrador
                new MenuOption { Name = Resources.Common.GeneracionFicheroBases, Action = ListadosLaboralesConstantes.CreaFicheroBasesViewModelName(), AccesoPermission = Common.Enums.Configuration.Permission.AccesoGeneracionFicherosBases.ToString(), Father = laboralExterno},
                //11 Mensajes de la Lectura de respuestas a los ficheros BASES TGSS
                new MenuOption { Name = Resources.Common.LecturaRespuestasFicheroBases, Action = ListadosLaboralesConstantes.CreaLecturaRespuestasFicheroBasesViewModelName(), AccesoPermission = Common.Enums.Configuration.Permission.AccesoLecturaRespuestaFicherosBases.ToString(), Father = laboralExterno},
                //21 Lectura de ficheros RNT Pendientes de nominas de trabajadores
                new MenuOption { Name = Resources.Common.LecturaFicherosRNTPendientes, Action = ListadosLaboralesConstantes.CreaLecturaFicherosNominaTrabajadoresRNTViewModelName(), AccesoPermission = Common.Enums.Configuration.Permission.AccesoLecturaFicherosRNTPendientes.ToString(), Father = laboralDocBorrador},
                //22 Lectura de ficheros DCL Calculo y Liquidaciones Borrador
                new MenuOption { Name = Resources.Common.LecturaFicherosDCL, Action = ListadosLaboralesConstantes.CreaLecturaFicherosCalculoLiquidacionesDCLViewModelName(), AccesoPermission = Common.Enums.Configuration.Permission.AccesoLecturaFicherosDCL.ToString(), Father = laboralDocBorrador},
                //21 Lectura de ficherosRNT  Definitivo de Nominas de Trabajadores Consolidados
                new MenuOption { Name = Resources.Common.LecturaFicherosRNTDefinitivos, Action = ListadosLaboralesConstantes.CreaLecturaFicherosNominaTrabajadoresRNTDefinitivoViewModelName(), AccesoPermission = Common.Enums.Configuration.Permission.AccesoLecturaFicherosRNTConsolidados.ToString(), Father = laboralDocConsolidado},
                //18 Lectura de ficheros RLC / CTA (RLC)
                new MenuOption { Name = Resources.Common.LecturaFicherosRLC, Action = ListadosLaboralesConstantes.CreaLecturaFicherosRLCViewModelName(), AccesoPermission = Common.Enums.Configuration.Permission.AccesoLecturaFicherosRLC.ToString(), Father = laboralDocConsolidado },
                //Creacion de ficheros para los envios ADD
                new MenuOption { Name = Resources.Common.GeneracionFicheroSolicitudBorrador, Action = ListadosLaboralesConstantes.CreaFicheroSolicitudBorradorViewModelName(), AccesoPermission = Common.Enums.Configuration.Permission.AccesoSolicitudFicheroBorrador.ToString(), Father = laboralSolicitudesLecturas},
                //17 Creacion de ficheros Solicitud de fichero de Calculos y Liquidaciones Borrador (DCL)
                new MenuOption { Name = Resources.Common.GeneracionFicheroSolicitudCalculos, Action = ListadosLaboralesConstantes.CreaFicheroSolicitudCalculosViewModelName(), AccesoPermission = Common.Enums.Configuration.Permission.AccesoSolicitudFicheroCalculos.ToString(), Father = laboralSolicitudesLecturas},
                //8 Creacion de ficheros Solicitud de Tramos/trabajadores, para posteriormente generar ficheros BTR/DER/BRD
                new MenuOption { Name = Resources.Common.GeneracionFicheroSolicitudTrabTramos, Action = ListadosLaboralesConstantes.CreaFicheroSolicitudTrabTramosViewModelName(), AccesoPermission = Common.Enums.Configuration.Permission.AccesoSoliditudFicheroTrabajadoresTramos.ToString(), Father = laboralSolicitudesLecturas},
                //23 Lectura de ficheros PAGO
                new MenuOption { Name = Resources.Common.LecturaFicheroCalculos, Action = ListadosLaboralesConstantes.CreaLecturaFicheroCalculosViewModelName(), AccesoPermission = Common.Enums.Configuration.Permission.AccesoLecturaFicherosCalculos.ToString(), Father = laboralSolicitudesLecturas},
                //16 Lectura de ficheros - RLC/CTA (BTA)
                new MenuOption { Name = Resources.Common.LecturaFicheroTrabTramos, Action = ListadosLaboralesConstantes.CreaLecturaFicherosTrabajadoresTramosViewModelName(), AccesoPermission = Common.Enums.Configuration.Permission.AccesoLecturaFicherosTrabajadoresTramos.ToString(), Father = laboralSolicitudesLecturas},
                //Consulta de Tramos
                new MenuOption { Name = Resources.Common.ConsultaTramosPeriodo, Action = ListadosLaboralesConstantes.CreaConsultaTramosPeriodoViewModelName(), AccesoPermission = Common.Enums.Configuration.Permission.AccesoConsultaTramos.ToString(), Father = laboralOtrasOpciones},
                //Consulta de Envios Reliizados
                new MenuOption { Name = Resources.Common.ConsultaEnviosRealizados, Action = ListadosLaboralesConstantes.CreaConsultaEnviosRealizadosFicherosBasesViewModelName(), AccesoPermission = Common.Enums.Configuration.Permission.AccesoConsultaEnvios.ToString(), Father = laboralOtrasOpciones},
                //Modificacion de Tramos de Periodo, Crear/Eliminar Con Copia
                new MenuOption { Name = Resources.Common.ModificacionCreacionTramosPeriodo, Action = ListadosLaboralesConstantes.CreaListadoModificacionTramosViewModelName(), AccesoPermission = Common.Enums.Configuration.Permission.AccesoModificacionCreacionTramos.ToString(), Father = laboralOtrasOpciones},
                //Comunicacion de Datos Bancarios
                new MenuOption { Name = Resources.Common.ComunicacionDatosBancarios, Action = ListadosLaboralesConstantes.CreaComunicacionDatosBancariosViewModelName(), AccesoPermission = Common.Enums.Configuration.Permission.AccesoComunicacionDatosBancarios.ToString(), Father = laboralOtrasOpciones},
                //Modelo FLC
                new MenuOption { Name = Resources.Common.ModeloFLCEstatal, Action = ListadosLaboralesConstantes.CreaModeloFLCEstatalViewModelName(), AccesoPermission = Common.Enums.Configuration.Permission.AccesoModeloFLCEstatal.ToString(), Father = modeloFLC},
                //Modelo FPH
                new MenuOption { Name = Resources.Common.ModeloFPHIB, Action = ListadosLaboralesConstantes.CreaModeloFPHIBViewModelName(), AccesoPermission = Common.Enums.Configuration.Permission.AccesoModeloFPHIB.ToString(), Father = modeloFPH},

            });
            // Final replacement of the caller's list. This list is what AddMenuOptions leaves in
            // menuOptions.
            listaMenu = lstLaboralOptions;
        }


    }
}
