/*
 * Holds one set of application preferences: mail options (Outlook and Gmail flags, SMTP server,
 * port, SSL, account, sender, copies, confirmations), folder paths for reports, contracts,
 * certificates, SEPA transfers, base configuration and backups, the Asesoria NIF, name and email,
 * and a product licence. MapFrom links it to the Preferencia entity, and it inherits BaseDto.
 * Guarded setters notify only when the value differs, and the six field-backed Ruta setters notify
 * on every assignment. The auto-properties never notify. ToString labels the set by its company,
 * or as common preferences when there is none.
 */
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Application.Dto.Base;

using Ralrolio.Evolution.Domain.Entities.Configuracion;

using Ralrolio.Evolution.Application.Dto.Empresas;

namespace Ralrolio.Evolution.Application.Dto.Configuracion
{
    [MapFrom(typeof(Preferencia))]
    public class PreferenciaDto : BaseDto
    {
        #region Propiedades

        /// <summary>
        /// Owning company. A null value makes ToString report these as common preferences rather
        /// than company-specific ones.
        /// </summary>
        private EmpresaDto empresa;
        private bool sendEmailByOutlook;
        /// <summary>
        /// Backs the SmptClient property. The field and property spellings differ, and the
        /// notification uses the property's spelling.
        /// </summary>
        private string smtpClient;
        /// <summary>
        /// Port number kept as an int with no range check; it defaults to 0 until set.
        /// </summary>
        private int puerto;
        private bool ssl;
        private string userEmail;
        /// <summary>
        /// Mail account password, stored and returned as the plain string it was given.
        /// </summary>
        private string passwordEmail;
        private string from;
        private string bcc;
        private string rutaInformes;
        private string rutaContratos;
        private string rutaCertificadosEmpresa;
        private string rutaTransferenciasNorma34SEPA;
        private string rutaBaseConf;
        private string rutaBackupiEvolution;
        private string nifAsesoria;
        private string razonSocialAsesoria;
        private string emailAsesoria;
        private string licenciaProductoLaboral;



        #endregion

        #region Constructores

        public PreferenciaDto() : base()
        { 
        }
        
        #endregion Constructores
        
        #region Getters y Setters 

        public EmpresaDto Empresa
        {
            get { return empresa; }
            set
            {
                // Compared with != on EmpresaDto, so assigning the same instance again raises no
                // notification.
                if (value != empresa)
                {
                    empresa = value;
                    NotifyOfPropertyChange("Empresa");
                }
            }
        }

        public bool SendEmailByOutlook
        {
            get { return sendEmailByOutlook; }
            set
            {
                if (sendEmailByOutlook != value)
                {
                    sendEmailByOutlook = value;
                    NotifyOfPropertyChange("SendEmailByOutlook");
                }
            }
        }

        /// <summary>
        /// The notification string repeats the property name SmptClient exactly. Renaming either
        /// one alone leaves them out of step.
        /// </summary>
        public string SmptClient
        {
            get { return smtpClient; }
            set
            {
                if (smtpClient != value)
                {
                    smtpClient = value;
                    NotifyOfPropertyChange("SmptClient");
                }
            }
        }

        /// <summary>
        /// Setting the same port again, such as 587 over 587, skips the notification. A value of 0
        /// is accepted like any other int.
        /// </summary>
        public int Puerto
        {
            get { return puerto; }
            set
            {
                if (puerto != value)
                {
                    puerto = value;
                    NotifyOfPropertyChange("Puerto");
                }
            }
        }

        public bool SSL
        {
            get { return ssl; }
            set
            {
                if (ssl != value)
                {
                    ssl = value;
                    NotifyOfPropertyChange("SSL");
                }
            }
        }

        public string UserEmail
        {
            get { return userEmail; }
            set
            {
                if (userEmail != value)
                {
                    userEmail = value;
                    NotifyOfPropertyChange("UserEmail");
                }
            }
        }

        public string PasswordEmail
        {
            get { return passwordEmail; }
            set
            {
                if (passwordEmail != value)
                {
                    passwordEmail = value;
                    NotifyOfPropertyChange("PasswordEmail");
                }
            }
        }

        public string From
        {
            get { return from; }
            set
            {
                if (from != value)
                {
                    from = value;
                    NotifyOfPropertyChange("From");
                }
            }
        }

        public string Bcc
        {
            get { return bcc; }
            set
            {
                if (bcc != value)
                {
                    bcc = value;
                    NotifyOfPropertyChange("Bcc");
                }
            }
        }

        /// <summary>
        /// Cc and the four auto-properties after it have no backing field and never call
        /// NotifyOfPropertyChange, so changes to them raise no notification.
        /// </summary>
        public string Cc { get; set; }

        /// <summary>
        /// Mail is sent through Gmail with the OAuth credentials file at RutaGmailOAuth.
        /// </summary>
        public bool SendEmailByGmail { get; set; }

        /// <summary>
        /// Stored as given, with no check here that the path exists.
        /// </summary>
        public string RutaGmailOAuth { get; set; }

        /// <summary>
        /// The delivery and read confirmation flags default to false and are independent of each
        /// other.
        /// </summary>
        public bool DeliveryConfirmation { get; set; }

        public bool ReadConfirmation { get; set; }

        /// <summary>
        /// Unlike the guarded setters, the six path setters store and notify on every assignment,
        /// even when the new path equals the current one.
        /// </summary>
        public string RutaInformes
        {
            get { return rutaInformes; }
            set
            {
                rutaInformes = value;
                NotifyOfPropertyChange("RutaInformes");
            }
        }

        public string RutaContratos
        {
            get { return rutaContratos; }
            set
            {
                rutaContratos = value;
                NotifyOfPropertyChange("RutaContratos");
            }
        }

        public string RutaCertificadosEmpresa
        {
            get { return rutaCertificadosEmpresa; }
            set
            {
                rutaCertificadosEmpresa = value;
                NotifyOfPropertyChange("RutaCertificadosEmpresa");
            }
        }

        /// <summary>
        /// A null or empty path is stored here without complaint and still triggers the
        /// notification.
        /// </summary>
        public string RutaTransferenciasNorma34SEPA
        {
            get { return rutaTransferenciasNorma34SEPA; }
            set
            {
                rutaTransferenciasNorma34SEPA = value;
                NotifyOfPropertyChange("RutaTransferenciasNorma34SEPA");
            }
        }

        public string RutaBaseConf
        {
            get { return rutaBaseConf; }
            set
            {
                rutaBaseConf = value;
                NotifyOfPropertyChange("RutaBaseConf");
            }
        }
        
        public string RutaBackupiEvolution
        {
            get { return rutaBackupiEvolution; }
            set
            {
                rutaBackupiEvolution = value;
                NotifyOfPropertyChange("RutaBackupiEvolution");
            }
        }

        /// <summary>
        /// The Asesoria setters follow the guarded pattern: an equal string, compared by content,
        /// raises no notification.
        /// </summary>
        public string NifAsesoria
        {
            get { return nifAsesoria; }
            set
            {
                if (nifAsesoria != value)
                {
                    nifAsesoria = value;
                    NotifyOfPropertyChange("NifAsesoria");
                }
            }
        }

        public string RazonSocialAsesoria
        {
            get { return razonSocialAsesoria; }
            set
            {
                if (razonSocialAsesoria != value)
                {
                    razonSocialAsesoria = value;
                    NotifyOfPropertyChange("RazonSocialAsesoria");
                }
            }
        }

        public string EmailAsesoria
        {
            get { return emailAsesoria; }
            set
            {
                if (emailAsesoria != value)
                {
                    emailAsesoria = value;
                    NotifyOfPropertyChange("EmailAsesoria");
                }
            }
        }
        
        /// <summary>
        /// The licence is kept as an opaque string; nothing here validates its format.
        /// </summary>
        public string LicenciaProductoLaboral
        {
            get { return licenciaProductoLaboral; }
            set
            {
                if (licenciaProductoLaboral != value)
                {
                    licenciaProductoLaboral = value;
                    NotifyOfPropertyChange("LicenciaProductoLaboral");
                }
            }
        }
        
        #endregion

        #region Otros Métodos

        /// <summary>
        /// Starts from the common-preferences text and replaces it only when Empresa is set. An
        /// EmpresaDto whose ToString gives "Empresa 1" yields "Preferencias: Empresa 1"; with no
        /// company the result is "Preferencias comunes".
        /// </summary>
        public override string ToString()
        {
            string retorno = "Preferencias comunes";

            if (this.Empresa != null)
                retorno = "Preferencias: " + this.Empresa.ToString();

            return retorno;
        }
        
        #endregion
    }
}
