using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Siltra;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Siltra;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Tramos;
using Ralrolio.Evolution.Laboral.Domain.Siltra;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers;
using Xunit;
using Borrador = Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.SolicitudBorrador;
using Calculos = Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.SolicitudCalculos;
using Tramos = Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.SolicitudTrabajadoresTramos;

namespace Ralrolio.Tests
{
    /// <summary>
    /// The SILTRA files: the request screens' helper writes the requests for the companies the
    /// screens list, under the sender's SILTRA folder; the reading screens read the replies.
    /// </summary>
    [Collection("Start")]
    public class SiltraTests
    {
        private static readonly DateTime Periodo = new DateTime(2026, 3, 1);

        /// <summary>
        /// A sender as its edit screen makes it: the service's new one (sent "Normal" to RED), a key,
        /// a SILTRA folder of this machine and a SILTRA send type chosen from the seeded ones.
        /// </summary>
        private static AutorizadoSistemaRedDto NuevoAutorizado()
        {
            var service = ContainerBootstrapper.Resolve<IAutorizadoSistemaRedService>();
            AutorizadoSistemaRedDto autorizado = service.NewDto();
            autorizado.ClaveAutorizacion = "1234";
            autorizado.NombreTitularAutorizacion = "Autorizado de pruebas";
            autorizado.DirectorioInstalacionSiltra = Path.Combine(Path.GetTempPath(), "siltra_" + Guid.NewGuid().ToString("N"));
            autorizado.TipoEnvioSiltra = service.GetTiposEnvioSiltra().Single(t => t.Value == TipoEnvioAutorizadoSistemaSiltraEnum.Practicas);
            return service.SaveOrUpdate(autorizado);
        }

        private static T Leer<T>(string path)
        {
            using (var reader = new StreamReader(path))
                return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
        }

        [Fact]
        public void TheSiltraConstantsAreTheFileFormatsValues()
        {
            Assert.Equal("SOL", ConstantesSiltra.prefixFileNameSolicitudBorrador);
            Assert.Equal(".xml", ConstantesSiltra.extensionFicherosSolicitud);
            Assert.Equal("_", ConstantesSiltra.separatorFileName);
            Assert.Equal("http://www.seg-social.es/creta/esquemas/V120/SolicitudBorrador", ConstantesSiltra.SolicitudBorradorXmlNS);
        }

        [Fact]
        public void ANewSenderIsSentNormallyToRedAndKeepsTheChosenSiltraSendType()
        {
            StartFixture.SignIn();
            var service = ContainerBootstrapper.Resolve<IAutorizadoSistemaRedService>();

            Assert.Equal(new[] { TipoEnvioAutorizadoSistemaRedEnum.Normal, TipoEnvioAutorizadoSistemaRedEnum.SustituyeEnviosAnteriores, TipoEnvioAutorizadoSistemaRedEnum.Pruebas, TipoEnvioAutorizadoSistemaRedEnum.NoSustituye },
                service.GetTiposEnvioRed().Select(t => t.Value).OrderBy(v => v));
            AutorizadoSistemaRedDto autorizado = service.GetById(NuevoAutorizado().Id);

            Assert.Equal(TipoEnvioAutorizadoSistemaRedEnum.Normal, autorizado.TipoEnvioRed.Value);
            Assert.Equal(TipoEnvioAutorizadoSistemaSiltraEnum.Practicas, autorizado.TipoEnvioSiltra.Value);
        }
    }
}
