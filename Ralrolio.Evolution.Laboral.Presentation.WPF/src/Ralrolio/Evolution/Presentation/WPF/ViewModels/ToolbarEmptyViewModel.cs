using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using DevExpress.Xpf.Grid;
using Microsoft.Win32;
using Ralrolio.Core.Presentation;
using Ralrolio.Core.Presentation.Messages.Operations;

namespace Ralrolio.Evolution.Presentation.WPF.ViewModels
{
    /// <summary>
    /// A screen whose toolbar starts empty: each button calls one of the virtual actions below,
    /// which do nothing until a screen overrides them.
    /// </summary>
    public abstract class ToolbarEmptyViewModel : DXDockingScreen
    {
        private bool isLoadingDecoratorVisible;

        /// <summary>
        /// Shows the view's loading decorator while a long task of the screen runs.
        /// </summary>
        public bool IsLoadingDecoratorVisible
        {
            get { return isLoadingDecoratorVisible; }
            set
            {
                isLoadingDecoratorVisible = value;
                NotifyOfPropertyChange(() => IsLoadingDecoratorVisible);
            }
        }

        public new virtual void Save()
        {
        }

        public virtual void ExportData()
        {
        }

        /// <summary>
        /// A payroll calculation was made; nothing until a screen that lists calculated data
        /// overrides it.
        /// </summary>
        public virtual void Handle(CalculoNominaDtoMessage message)
        {
        }

        public virtual void ExportExcel()
        {
        }

        /// <summary>
        /// The import button: the lines read with problems and a summary; nothing until a screen
        /// overrides it.
        /// </summary>
        public virtual Task<Tuple<List<string>, string>> ImportData()
        {
            return Task.FromResult<Tuple<List<string>, string>>(null);
        }

        public virtual void ExportPDF()
        {
        }

        public virtual void ExportPDF(TableView table)
        {
        }

        public virtual void ExportTXT()
        {
        }

        public virtual void SendMail()
        {
        }

        public virtual void DeleteItems()
        {
        }

        /// <summary>
        /// The files the user picks (several allowed), each full path with its file name; empty
        /// when the dialog is cancelled.
        /// </summary>
        public virtual Dictionary<string, string> GetPathsFilesOpenFileDialog(string filter = null)
        {
            var dialog = new OpenFileDialog { Multiselect = true };
            if (!string.IsNullOrEmpty(filter))
            {
                dialog.Filter = filter;
            }
            if (dialog.ShowDialog() != true)
            {
                return new Dictionary<string, string>();
            }
            return dialog.FileNames.ToDictionary(f => f, Path.GetFileName);
        }
    }
}
