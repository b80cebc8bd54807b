/*
 * Holds the state of a docking screen that lists declaration summaries by quarter, month and year,
 * plus declared and calculated DTO lists for each model number (111, 216, 190, 296, 345) and
 * territory (AEAT, Navarra, Guipuzcoa, Vizcaya, Alava). The constructor stores the injected
 * services and calls InitializeVideoItems synchronously. It then starts InitializeViewModel on a
 * thread-pool task, so the object is handed back before the period, title and company load are
 * done. Each collection property creates its list lazily on first read, so it never returns null.
 * Each setter replaces the whole collection and raises a change notification, so bound views
 * re-read it. The Hay flags are computed from the current count on every read, but they are
 * re-announced only when their collection is replaced.
 */
using Ralrolio.Core.Presentation.Restricters;
using Caliburn.Micro;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Ralrolio.Core.Presentation;
using Ralrolio.Core.Presentation.Menu;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Irpf;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.AsesorDesk;
using Ralrolio.Evolution.Application.Services.Interfaces;
using Ralrolio.Evolution.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Application.Dto.Declaraciones;
using Ralrolio.Evolution.Application.Dto.Empresas;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Irpf
{
    [AccessPermissionRestrictionAttribute("AccesoCalculoDeclaraciones")]
    public partial class CalculoDeclaracionesViewModel : DXDockingScreen, ICalculoDeclaracionesViewModel
    {
        #region Properties1

        /// <summary>
        /// Backing field for LoadingText; the getter treats both null and empty as unset.
        /// </summary>
        private string loadingText;
        /// <summary>
        /// Assigned from the constructor argument; the public setter lets any caller replace it
        /// after construction.
        /// </summary>
        public IWindowManager WindowManager { get; set; }

        /// <summary>
        /// The getter substitutes "..." when the field is null or empty and stores it. For example,
        /// after LoadingText = "" the first read returns "..." and the field then holds "..."
        /// instead of "".
        /// </summary>
        public string LoadingText
        {
            get
            {
                if (string.IsNullOrEmpty(loadingText))
                {
                    loadingText = "...";
                }
                return loadingText;
            }
            set
            {
                loadingText = value;
                // The property is named by a string literal here, so renaming the property without
                // changing this string leaves bound views without refreshes.
                NotifyOfPropertyChange("LoadingText");
            }
        }

        /// <summary>
        /// Kept private; in the code here it is only assigned, in the constructor.
        /// </summary>
        private IRalrolioAuthenticationProvider RalrolioAuthenticationProvider { get; set; }
        /// <summary>
        /// Public with a setter, like WindowManager and EmpresaService, so these three can be
        /// swapped after construction, unlike the private services.
        /// </summary>
        public IEventAggregator EventAggregator { get; set; }
        private IDeclaracionService DeclaracionService { get; set; }
        private IAsesorDeskService AsesorDeskService { get; set; }
        private IEmpresaLaboralService EmpresaLaboralService { get; set; }
        public IEmpresaService EmpresaService { get; set; }

        /// <summary>
        /// Every argument except layoutService is copied to a property before InitializeVideoItems
        /// runs and before the background task starts. Both therefore see the services already set.
        /// </summary>
        public CalculoDeclaracionesViewModel(ILayoutService layoutService, IEventAggregator eventAggregator,
            IRalrolioAuthenticationProvider ralrolioAuthenticationProvider,
             IDeclaracionService declaracionService,
            IAsesorDeskService asesorDeskService,
            IEmpresaLaboralService empresaLaboralService,
            IEmpresaService empresaService,
            IWindowManager windowManager

            )
        {
            EventAggregator = eventAggregator;
            RalrolioAuthenticationProvider = ralrolioAuthenticationProvider;
            EmpresaLaboralService = empresaLaboralService;
            DeclaracionService = declaracionService;
            AsesorDeskService = asesorDeskService;
            EmpresaService = empresaService;
            WindowManager = windowManager;
            // Runs synchronously on the constructing thread, before the background task below
            // exists.
            InitializeVideoItems();
            // The task is neither awaited nor stored, so the constructor returns at once. Until
            // InitializeViewModel finishes, views see the defaults: "..." as LoadingText and empty
            // collections. An exception thrown inside the task stays in the discarded Task and
            // does not reach whoever constructed this object.
            Task.Run(() =>
            {
                InitializeViewModel();
            });
        }

        /// <summary>
        /// Runs on a thread-pool thread started from the constructor. It sets the period to the
        /// current local year, announces it, sets and announces the title, and then calls
        /// LoadEmpresas. Each step starts only after the previous one has returned.
        /// </summary>
        private void InitializeViewModel()
        {
            // This writes the backing field, not the property, so the notification on the next
            // line has to be raised by hand. The year comes from the local clock (DateTime.Now),
            // not from UTC.
            selectedPeriodo = DateTime.Now.Year;
            NotifyOfPropertyChange(() => SelectedPeriodo);
            // The title comes from the Labels resource class, not from a literal.
            DisplayName = Resources.Labels.CalculoDeclaraciones;
            NotifyOfPropertyChange(() => this.DisplayName);
            // Called last, after the period and the title are set.
            LoadEmpresas();
        }

        /// <summary>
        /// Stays null until DeclaracionesTrimestrales is first read.
        /// </summary>
        private ObservableCollection<DeclaracionResumenDto> declaracionesTrimestrales;

        /// <summary>
        /// An auto-property with no notification: assigning it from code does not update a bound
        /// view, though a two-way binding can still write into it.
        /// </summary>
        public DeclaracionResumenDto SelectedDeclaracionTrimestral { get; set; }


        /// <summary>
        /// Never returns null. It creates an empty collection on first read, and again after the
        /// setter stored null. Example: assigning null raises both notifications, the view re-reads
        /// and gets a new empty collection, and HayDeclaracionesTrimestrales reads false.
        /// </summary>
        public ObservableCollection<DeclaracionResumenDto> DeclaracionesTrimestrales
        {
            get
            {
                if (declaracionesTrimestrales == null)
                {
                    declaracionesTrimestrales = new ObservableCollection<DeclaracionResumenDto>();
                }
                return declaracionesTrimestrales;
            }

            set
            {
                declaracionesTrimestrales = value;
                NotifyOfPropertyChange("DeclaracionesTrimestrales");
                // The dependent flag is announced here because it has no setter of its own. Adding
                // or removing items in the existing collection does not run this line, so the flag
                // is not re-announced then.
                NotifyOfPropertyChange(() => HayDeclaracionesTrimestrales);
            }
        }

        /// <summary>
        /// Backing field for the monthly summaries; null until the first read or assignment.
        /// </summary>
        private ObservableCollection<DeclaracionResumenDto> declaracionesMensuales;

        /// <summary>
        /// Like the quarterly selection, assigning this from code raises no notification.
        /// </summary>
        public DeclaracionResumenDto SelectedDeclaracionMensual { get; set; }


        /// <summary>
        /// Same lazy creation as the quarterly list: reading it never yields null, and a null
        /// assignment turns into a fresh empty collection on the next read.
        /// </summary>
        public ObservableCollection<DeclaracionResumenDto> DeclaracionesMensuales
        {
            get
            {
                if (declaracionesMensuales == null)
                {
                    declaracionesMensuales = new ObservableCollection<DeclaracionResumenDto>();
                }
                return declaracionesMensuales;
            }

            set
            {
                declaracionesMensuales = value;
                NotifyOfPropertyChange("DeclaracionesMensuales");
                // Re-announces HayDeclaracionesMensuales only when the whole collection is
                // replaced, not when items change inside it.
                NotifyOfPropertyChange(() => HayDeclaracionesMensuales);
            }
        }

        /// <summary>
        /// Computed on every read from the current collection, so its value is current whenever a
        /// binding queries it again.
        /// </summary>
        public bool HayDeclaracionesMensuales
        {
            get
            {
                // Reading DeclaracionesMensuales here also triggers its lazy creation if it was
                // never read, so this never sees null. LINQ Count() on a collection returns its
                // element count.
                return DeclaracionesMensuales.Count() > 0;
            }
        }

        public bool HayDeclaracionesTrimestrales
        {
            get
            {
                // True as soon as one item is present, e.g. a collection of 1 gives true and an
                // empty one gives false.
                return DeclaracionesTrimestrales.Count() > 0;
            }
        }

        /// <summary>
        /// Backing field for the annual summaries; no Hay flag is tied to it.
        /// </summary>
        private ObservableCollection<DeclaracionResumenDto> declaracionesAnuales;

        /// <summary>
        /// Assigning it from code raises no notification, as with the other selections.
        /// </summary>
        public DeclaracionResumenDto SelectedDeclaracionAnual { get; set; }


        /// <summary>
        /// Lazily created like the other summary collections, so it never returns null.
        /// </summary>
        public ObservableCollection<DeclaracionResumenDto> DeclaracionesAnuales
        {
            get
            {
                if (declaracionesAnuales == null)
                {
                    declaracionesAnuales = new ObservableCollection<DeclaracionResumenDto>();
                }
                return declaracionesAnuales;
            }

            set
            {
                declaracionesAnuales = value;
                // Unlike the monthly and quarterly setters, only the collection itself is
                // announced, because nothing computed in this class reads it.
                NotifyOfPropertyChange("DeclaracionesAnuales");
            }
        }

        /// <summary>
        /// The model 111 block starts here. Each territory has a pair of lists, declared and
        /// calculated, each built the same lazy way.
        /// </summary>
        private IList<Modelo111AEATDto> modelos111Declarados;

        /// <summary>
        /// Exposed as IList, not as an observable collection. Adding items to the returned list
        /// notifies no view, so assign a new list to the property when bound controls must refresh.
        /// </summary>
        public IList<Modelo111AEATDto> Modelos111Declarados
        {
            get
            {
                if (modelos111Declarados == null)
                {
                    modelos111Declarados = new List<Modelo111AEATDto>();
                }
                return modelos111Declarados;
            }
            set
            {
                modelos111Declarados = value;
                // Raised only on assignment; mutating the current list in place is not announced.
                NotifyOfPropertyChange("Modelos111Declarados");
            }

        }

        private IList<Modelo111AEATDto> modelos111Calculados;

        /// <summary>
        /// The calculated counterpart of Modelos111Declarados, with the same element type and the
        /// same lazy creation.
        /// </summary>
        public IList<Modelo111AEATDto> Modelos111Calculados
        {
            get
            {
                if (modelos111Calculados == null)
                {
                    modelos111Calculados = new List<Modelo111AEATDto>();
                }
                return modelos111Calculados;
            }
            set
            {
                modelos111Calculados = value;
                NotifyOfPropertyChange("Modelos111Calculados");
            }

        }



        private IList<Modelo111NavarraDto> modelos111NavarraDeclarados;

        /// <summary>
        /// Navarra declared 111 list. The list the getter creates is stored, so repeated reads
        /// return the same instance and items added to it are kept.
        /// </summary>
        public IList<Modelo111NavarraDto> Modelos111NavarraDeclarados
        {
            get
            {
                if (modelos111NavarraDeclarados == null)
                {
                    modelos111NavarraDeclarados = new List<Modelo111NavarraDto>();
                }
                return modelos111NavarraDeclarados;
            }
            set
            {
                modelos111NavarraDeclarados = value;
                NotifyOfPropertyChange("Modelos111NavarraDeclarados");
            }

        }

        private IList<Modelo111GuipuzcoaDto> modelos111GuipuzcoaDeclarados;

        /// <summary>
        /// Guipuzcoa declared 111 list; null on assignment becomes an empty list on the next read.
        /// </summary>
        public IList<Modelo111GuipuzcoaDto> Modelos111GuipuzcoaDeclarados
        {
            get
            {
                if (modelos111GuipuzcoaDeclarados == null)
                {
                    modelos111GuipuzcoaDeclarados = new List<Modelo111GuipuzcoaDto>();
                }
                return modelos111GuipuzcoaDeclarados;
            }
            set
            {
                modelos111GuipuzcoaDeclarados = value;
                NotifyOfPropertyChange("Modelos111GuipuzcoaDeclarados");
            }
        }
        
        
        private IList<Modelo111NavarraDto> modelos111NavarraCalculados;

        /// <summary>
        /// Navarra calculated 111 list, same element type as its declared pair.
        /// </summary>
        public IList<Modelo111NavarraDto> Modelos111NavarraCalculados
        {
            get
            {
                if (modelos111NavarraCalculados == null)
                {
                    modelos111NavarraCalculados = new List<Modelo111NavarraDto>();
                }
                return modelos111NavarraCalculados;
            }
            set
            {
                modelos111NavarraCalculados = value;
                NotifyOfPropertyChange("Modelos111NavarraCalculados");
            }

        }

        private IList<Modelo111GuipuzcoaDto> modelos111GuipuzcoaCalculados;

        /// <summary>
        /// Guipuzcoa calculated 111 list.
        /// </summary>
        public IList<Modelo111GuipuzcoaDto> Modelos111GuipuzcoaCalculados
        {
            get
            {
                if (modelos111GuipuzcoaCalculados == null)
                {
                    modelos111GuipuzcoaCalculados = new List<Modelo111GuipuzcoaDto>();
                }
                return modelos111GuipuzcoaCalculados;
            }
            set
            {
                modelos111GuipuzcoaCalculados = value;
                NotifyOfPropertyChange("Modelos111GuipuzcoaCalculados");
            }
        }       
        
        private IList<Modelo111VizcayaDto> modelos111VizcayaDeclarados;

        /// <summary>
        /// Vizcaya declared 111 list.
        /// </summary>
        public IList<Modelo111VizcayaDto> Modelos111VizcayaDeclarados
        {
            get
            {
                if (modelos111VizcayaDeclarados == null)
                {
                    modelos111VizcayaDeclarados = new List<Modelo111VizcayaDto>();
                }
                return modelos111VizcayaDeclarados;
            }
            set
            {
                modelos111VizcayaDeclarados = value;
                NotifyOfPropertyChange("Modelos111VizcayaDeclarados");
            }

        }
        private IList<Modelo111VizcayaDto> modelos111VizcayaCalculados;

        /// <summary>
        /// Vizcaya calculated 111 list.
        /// </summary>
        public IList<Modelo111VizcayaDto> Modelos111VizcayaCalculados
        {
            get
            {
                if (modelos111VizcayaCalculados == null)
                {
                    modelos111VizcayaCalculados = new List<Modelo111VizcayaDto>();
                }
                return modelos111VizcayaCalculados;
            }
            set
            {
                modelos111VizcayaCalculados = value;
                NotifyOfPropertyChange("Modelos111VizcayaCalculados");
            }
        }
        
        private IList<Modelo111AlavaDto> modelos111AlavaDeclarados;

        /// <summary>
        /// Alava declared 111 list.
        /// </summary>
        public IList<Modelo111AlavaDto> Modelos111AlavaDeclarados
        {
            get
            {
                if (modelos111AlavaDeclarados == null)
                {
                    modelos111AlavaDeclarados = new List<Modelo111AlavaDto>();
                }
                return modelos111AlavaDeclarados;
            }
            set
            {
                modelos111AlavaDeclarados = value;
                NotifyOfPropertyChange("Modelos111AlavaDeclarados");
            }

        }

        private IList<Modelo111AlavaDto> modelos111AlavaCalculados;

        /// <summary>
        /// Alava calculated 111 list; this ends the 111 pairs.
        /// </summary>
        public IList<Modelo111AlavaDto> Modelos111AlavaCalculados
        {
            get
            {
                if (modelos111AlavaCalculados == null)
                {
                    modelos111AlavaCalculados = new List<Modelo111AlavaDto>();
                }
                return modelos111AlavaCalculados;
            }
            set
            {
                modelos111AlavaCalculados = value;
                NotifyOfPropertyChange("Modelos111AlavaCalculados");
            }
        }


        
        /// <summary>
        /// The model 216 block follows the same pairing: one declared and one calculated list per
        /// territory.
        /// </summary>
        private IList<Modelo216AEATDto> modelos216Declarados;

        /// <summary>
        /// AEAT declared 216 list; as IList, in-place edits are not announced.
        /// </summary>
        public IList<Modelo216AEATDto> Modelos216Declarados
        {
            get
            {
                if (modelos216Declarados == null)
                {
                    modelos216Declarados = new List<Modelo216AEATDto>();
                }
                return modelos216Declarados;
            }
            set
            {
                modelos216Declarados = value;
                NotifyOfPropertyChange("Modelos216Declarados");
            }

        }

        private IList<Modelo216AEATDto> modelos216Calculados;

        /// <summary>
        /// AEAT calculated 216 list.
        /// </summary>
        public IList<Modelo216AEATDto> Modelos216Calculados
        {
            get
            {
                if (modelos216Calculados == null)
                {
                    modelos216Calculados = new List<Modelo216AEATDto>();
                }
                return modelos216Calculados;
            }
            set
            {
                modelos216Calculados = value;
                NotifyOfPropertyChange("Modelos216Calculados");
            }
        }

        private IList<Modelo216NavarraDto> modelos216NavarraDeclarados;

        /// <summary>
        /// Navarra declared 216 list.
        /// </summary>
        public IList<Modelo216NavarraDto> Modelos216NavarraDeclarados
        {
            get
            {
                if (modelos216NavarraDeclarados == null)
                {
                    modelos216NavarraDeclarados = new List<Modelo216NavarraDto>();
                }
                return modelos216NavarraDeclarados;
            }
            set
            {
                modelos216NavarraDeclarados = value;
                NotifyOfPropertyChange("Modelos216NavarraDeclarados");
            }

        }

        private IList<Modelo216NavarraDto> modelos216NavarraCalculados;

        /// <summary>
        /// Navarra calculated 216 list.
        /// </summary>
        public IList<Modelo216NavarraDto> Modelos216NavarraCalculados
        {
            get
            {
                if (modelos216NavarraCalculados == null)
                {
                    modelos216NavarraCalculados = new List<Modelo216NavarraDto>();
                }
                return modelos216NavarraCalculados;
            }
            set
            {
                modelos216NavarraCalculados = value;
                NotifyOfPropertyChange("Modelos216NavarraCalculados");
            }
        }


        private IList<Modelo216GuipuzcoaDto> modelos216GuipuzcoaDeclarados;

        /// <summary>
        /// Guipuzcoa declared 216 list.
        /// </summary>
        public IList<Modelo216GuipuzcoaDto> Modelos216GuipuzcoaDeclarados
        {
            get
            {
                if (modelos216GuipuzcoaDeclarados == null)
                {
                    modelos216GuipuzcoaDeclarados = new List<Modelo216GuipuzcoaDto>();
                }
                return modelos216GuipuzcoaDeclarados;
            }
            set
            {
                modelos216GuipuzcoaDeclarados = value;
                NotifyOfPropertyChange("Modelos216GuipuzcoaDeclarados");
            }
        }

        private IList<Modelo216GuipuzcoaDto> modelos216GuipuzcoaCalculados;

        /// <summary>
        /// Guipuzcoa calculated 216 list.
        /// </summary>
        public IList<Modelo216GuipuzcoaDto> Modelos216GuipuzcoaCalculados
        {
            get
            {
                if (modelos216GuipuzcoaCalculados == null)
                {
                    modelos216GuipuzcoaCalculados = new List<Modelo216GuipuzcoaDto>();
                }
                return modelos216GuipuzcoaCalculados;
            }
            set
            {
                modelos216GuipuzcoaCalculados = value;
                NotifyOfPropertyChange("Modelos216GuipuzcoaCalculados");
            }
        }


        private IList<Modelo216VizcayaDto> modelos216VizcayaDeclarados;

        /// <summary>
        /// Vizcaya declared 216 list.
        /// </summary>
        public IList<Modelo216VizcayaDto> Modelos216VizcayaDeclarados
        {
            get
            {
                if (modelos216VizcayaDeclarados == null)
                {
                    modelos216VizcayaDeclarados = new List<Modelo216VizcayaDto>();
                }
                return modelos216VizcayaDeclarados;
            }
            set
            {
                modelos216VizcayaDeclarados = value;
                NotifyOfPropertyChange("Modelos216VizcayaDeclarados");
            }
        }

        private IList<Modelo216VizcayaDto> modelos216VizcayaCalculados;

        /// <summary>
        /// Vizcaya calculated 216 list.
        /// </summary>
        public IList<Modelo216VizcayaDto> Modelos216VizcayaCalculados
        {
            get
            {
                if (modelos216VizcayaCalculados == null)
                {
                    modelos216VizcayaCalculados = new List<Modelo216VizcayaDto>();
                }
                return modelos216VizcayaCalculados;
            }
            set
            {
                modelos216VizcayaCalculados = value;
                NotifyOfPropertyChange("Modelos216VizcayaCalculados");
            }
        }


        private IList<Modelo216AlavaDto> modelos216AlavaDeclarados;

        /// <summary>
        /// Alava declared 216 list.
        /// </summary>
        public IList<Modelo216AlavaDto> Modelos216AlavaDeclarados
        {
            get
            {
                if (modelos216AlavaDeclarados == null)
                {
                    modelos216AlavaDeclarados = new List<Modelo216AlavaDto>();
                }
                return modelos216AlavaDeclarados;
            }
            set
            {
                modelos216AlavaDeclarados = value;
                NotifyOfPropertyChange("Modelos216AlavaDeclarados");
            }
        }

        private IList<Modelo216AlavaDto> modelos216AlavaCalculados;

        /// <summary>
        /// Alava calculated 216 list; this ends the 216 pairs.
        /// </summary>
        public IList<Modelo216AlavaDto> Modelos216AlavaCalculados
        {
            get
            {
                if (modelos216AlavaCalculados == null)
                {
                    modelos216AlavaCalculados = new List<Modelo216AlavaDto>();
                }
                return modelos216AlavaCalculados;
            }
            set
            {
                modelos216AlavaCalculados = value;
                NotifyOfPropertyChange("Modelos216AlavaCalculados");
            }
        }



        /// <summary>
        /// From model 190 on, each territory has only a calculated list here, with no declared
        /// counterpart.
        /// </summary>
        private IList<Modelo190AEATDto> modelos190Calculados;

        /// <summary>
        /// AEAT calculated 190 list; the getter never returns null.
        /// </summary>
        public IList<Modelo190AEATDto> Modelos190Calculados
        {
            get
            {
                if (modelos190Calculados == null)
                {
                    modelos190Calculados = new List<Modelo190AEATDto>();
                }
                return modelos190Calculados;
            }
            set
            {
                modelos190Calculados = value;
                NotifyOfPropertyChange("Modelos190Calculados");
            }

        }

        private IList<Modelo190NavarraDto> modelos190NavarraCalculados;

        /// <summary>
        /// Navarra calculated 190 list.
        /// </summary>
        public IList<Modelo190NavarraDto> Modelos190NavarraCalculados
        {
            get
            {
                if (modelos190NavarraCalculados == null)
                {
                    modelos190NavarraCalculados = new List<Modelo190NavarraDto>();
                }
                return modelos190NavarraCalculados;
            }
            set
            {
                modelos190NavarraCalculados = value;
                NotifyOfPropertyChange("Modelos190NavarraCalculados");
            }

        }

        private IList<Modelo190GuipuzcoaDto> modelos190GuipuzcoaCalculados;

        /// <summary>
        /// Guipuzcoa calculated 190 list.
        /// </summary>
        public IList<Modelo190GuipuzcoaDto> Modelos190GuipuzcoaCalculados
        {
            get
            {
                if (modelos190GuipuzcoaCalculados == null)
                {
                    modelos190GuipuzcoaCalculados = new List<Modelo190GuipuzcoaDto>();
                }
                return modelos190GuipuzcoaCalculados;
            }
            set
            {
                modelos190GuipuzcoaCalculados = value;
                NotifyOfPropertyChange("Modelos190GuipuzcoaCalculados");
            }
        }


        private IList<Modelo190VizcayaDto> modelos190VizcayaCalculados;

        /// <summary>
        /// Vizcaya calculated 190 list.
        /// </summary>
        public IList<Modelo190VizcayaDto> Modelos190VizcayaCalculados
        {
            get
            {
                if (modelos190VizcayaCalculados == null)
                {
                    modelos190VizcayaCalculados = new List<Modelo190VizcayaDto>();
                }
                return modelos190VizcayaCalculados;
            }
            set
            {
                modelos190VizcayaCalculados = value;
                NotifyOfPropertyChange("Modelos190VizcayaCalculados");
            }
        }


        private IList<Modelo190AlavaDto> modelos190AlavaCalculados;

        /// <summary>
        /// Alava calculated 190 list.
        /// </summary>
        public IList<Modelo190AlavaDto> Modelos190AlavaCalculados
        {
            get
            {
                if (modelos190AlavaCalculados == null)
                {
                    modelos190AlavaCalculados = new List<Modelo190AlavaDto>();
                }
                return modelos190AlavaCalculados;
            }
            set
            {
                modelos190AlavaCalculados = value;
                NotifyOfPropertyChange("Modelos190AlavaCalculados");
            }
        }


        /// <summary>
        /// The model 296 block: calculated lists only, one per territory.
        /// </summary>
        private IList<Modelo296AEATDto> modelos296Calculados;

        /// <summary>
        /// AEAT calculated 296 list; replace it by assignment for views to refresh.
        /// </summary>
        public IList<Modelo296AEATDto> Modelos296Calculados
        {
            get
            {
                if (modelos296Calculados == null)
                {
                    modelos296Calculados = new List<Modelo296AEATDto>();
                }
                return modelos296Calculados;
            }
            set
            {
                modelos296Calculados = value;
                NotifyOfPropertyChange("Modelos296Calculados");
            }
        }

        private IList<Modelo296NavarraDto> modelos296NavarraCalculados;

        /// <summary>
        /// Navarra calculated 296 list.
        /// </summary>
        public IList<Modelo296NavarraDto> Modelos296NavarraCalculados
        {
            get
            {
                if (modelos296NavarraCalculados == null)
                {
                    modelos296NavarraCalculados = new List<Modelo296NavarraDto>();
                }
                return modelos296NavarraCalculados;
            }
            set
            {
                modelos296NavarraCalculados = value;
                NotifyOfPropertyChange("Modelos296NavarraCalculados");
            }
        }

        private IList<Modelo296GuipuzcoaDto> modelos296GuipuzcoaCalculados;

        /// <summary>
        /// Guipuzcoa calculated 296 list.
        /// </summary>
        public IList<Modelo296GuipuzcoaDto> Modelos296GuipuzcoaCalculados
        {
            get
            {
                if (modelos296GuipuzcoaCalculados == null)
                {
                    modelos296GuipuzcoaCalculados = new List<Modelo296GuipuzcoaDto>();
                }
                return modelos296GuipuzcoaCalculados;
            }
            set
            {
                modelos296GuipuzcoaCalculados = value;
                NotifyOfPropertyChange("Modelos296GuipuzcoaCalculados");
            }
        }


        private IList<Modelo296VizcayaDto> modelos296VizcayaCalculados;

        /// <summary>
        /// Vizcaya calculated 296 list.
        /// </summary>
        public IList<Modelo296VizcayaDto> Modelos296VizcayaCalculados
        {
            get
            {
                if (modelos296VizcayaCalculados == null)
                {
                    modelos296VizcayaCalculados = new List<Modelo296VizcayaDto>();
                }
                return modelos296VizcayaCalculados;
            }
            set
            {
                modelos296VizcayaCalculados = value;
                NotifyOfPropertyChange("Modelos296VizcayaCalculados");
            }
        }

        private IList<Modelo296AlavaDto> modelos296AlavaCalculados;

        /// <summary>
        /// Alava calculated 296 list.
        /// </summary>
        public IList<Modelo296AlavaDto> Modelos296AlavaCalculados
        {
            get
            {
                if (modelos296AlavaCalculados == null)
                {
                    modelos296AlavaCalculados = new List<Modelo296AlavaDto>();
                }
                return modelos296AlavaCalculados;
            }
            set
            {
                modelos296AlavaCalculados = value;
                NotifyOfPropertyChange("Modelos296AlavaCalculados");
            }
        }




        /// <summary>
        /// The model 345 block: calculated lists only.
        /// </summary>
        private IList<Modelo345AEATDto> modelos345Calculados;

        /// <summary>
        /// AEAT calculated 345 list, lazily created like the rest.
        /// </summary>
        public IList<Modelo345AEATDto> Modelos345Calculados
        {
            get
            {
                if (modelos345Calculados == null)
                {
                    modelos345Calculados = new List<Modelo345AEATDto>();
                }
                return modelos345Calculados;
            }
            set
            {
                modelos345Calculados = value;
                NotifyOfPropertyChange("Modelos345Calculados");
            }
        }



        private IList<Modelo345NavarraDto> modelos345NavarraCalculados;

        /// <summary>
        /// Navarra calculated 345 list.
        /// </summary>
        public IList<Modelo345NavarraDto> Modelos345NavarraCalculados
        {
            get
            {
                if (modelos345NavarraCalculados == null)
                {
                    modelos345NavarraCalculados = new List<Modelo345NavarraDto>();
                }
                return modelos345NavarraCalculados;
            }
            set
            {
                modelos345NavarraCalculados = value;
                NotifyOfPropertyChange("Modelos345NavarraCalculados");
            }
        }

        /// <summary>
        /// No getter here creates these three lists lazily, so they hold null until something
        /// assigns them.
        /// </summary>
        private IList<Modelo345GuipuzcoaDto> modelos345GuipuzcoaCalculados;

        private IList<Modelo345VizcayaDto> modelos345VizcayaCalculados;

        private IList<Modelo345AlavaDto> modelos345AlavaCalculados;




        /// <summary>
        /// A field, not a property, so assigning it raises no change notification.
        /// </summary>
        public EmpresaSelectableDto selectedEmpresa;
        /// <summary>
        /// Holds company entries of the same type as selectedEmpresa; it has no initializer, so it
        /// is null until assigned.
        /// </summary>
        private IList<EmpresaSelectableDto> empresasList;

        /// <summary>
        /// Defaults to Visibility.Visible, the enum's zero value, until assigned.
        /// </summary>
        private Visibility generalPanelVisibility;

        /// <summary>
        /// Defaults to false until assigned.
        /// </summary>
        private bool loadingIndicatorVisible;

        /// <summary>
        /// It has no initializer, so it stays null until assigned.
        /// </summary>
        private IList<ContextMenuOption> videoItems;



        #endregion
    }


}
