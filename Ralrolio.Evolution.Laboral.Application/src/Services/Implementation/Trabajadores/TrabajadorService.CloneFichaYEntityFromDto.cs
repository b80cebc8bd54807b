/*
 * Copies a worker's record (Ficha) into a new one and builds a Trabajador entity from its DTO.
 * CloneFicha starts from a factory-made card and replicates the source's values into it and into
 * each of its parts as new data. It then rebuilds the child lists. Masters, salary concepts, extra
 * pays and seniority are carried over only when the copy stays in the same company. EntityFromDto
 * creates or loads the worker, copies the DTO onto it and resolves its references by id. It then
 * builds or loads the record and either adds it or puts it in place of the stored record with the
 * same number.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Application;
using Ralrolio.Core.Infraestructure.CrossCutting;
using Ralrolio.Core.Infraestructure.Data;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Irpf;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Irpf;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.PagasExtra;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.PagasExtra;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Parametros;
using Ralrolio.Evolution.Laboral.Domain.Factories.Trabajadores;

#endregion



namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Trabajadores {
  public partial class TrabajadorService : BaseService<Trabajador, TrabajadorDto, TrabajadorListDto>, ITrabajadorService {
    #region Copiar Ficha, CCC y Datos Cuenta

    /// <summary>
    /// Returns a new, unsaved record. The trabajador argument is read only to set the company code
    /// on copied salary concepts. enMismaEmpresa decides which company-bound data goes along; when
    /// it is false, those fields keep whatever the factory gave them.
    /// </summary>
    public Ficha CloneFicha(Ficha sourceFicha, Trabajador trabajador, bool enMismaEmpresa = true) {
      // The copy starts from a fresh card with the same number and the worker's own tax key, as held
      // by the context that read the source (and saves the copy).
      var copy = TrabajadorFactory.CreateFicha(sourceFicha.Numero, sourceFicha.DatosIrpf.ClavePercepcionIrpf);
      // The copy is a new record: it keeps no Id of the source.
      copy = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(copy, sourceFicha, isNew: true);
      // The replicator leaves the record's own parts alone: their values go into the copy's parts,
      // with the masters marked Clonable (regime, occupation...) within the same company.
      copy.DatosIdentificacion.CopyPropertyValuesFromDto(sourceFicha.DatosIdentificacion, cloning: enMismaEmpresa, isNew: true);
      copy.DatosIdentificacion.Domicilio.CopyPropertyValuesFromDto(sourceFicha.DatosIdentificacion.Domicilio, cloning: enMismaEmpresa, isNew: true);
      copy.DatosContrato.CopyPropertyValuesFromDto(sourceFicha.DatosContrato, cloning: enMismaEmpresa, isNew: true);
      copy.DatosContrato.DatosContratoAfiliacion.CopyPropertyValuesFromDto(sourceFicha.DatosContrato.DatosContratoAfiliacion, cloning: enMismaEmpresa, isNew: true);
      copy.DatosContrato.DatosContratoAdicionales.CopyPropertyValuesFromDto(sourceFicha.DatosContrato.DatosContratoAdicionales, cloning: enMismaEmpresa, isNew: true);
      copy.DatosParametros.FormasPago.CopyPropertyValuesFromDto(sourceFicha.DatosParametros.FormasPago, cloning: enMismaEmpresa, isNew: true);
      copy.DatosParametros.IndicadoresCalculo.CopyPropertyValuesFromDto(sourceFicha.DatosParametros.IndicadoresCalculo, cloning: enMismaEmpresa, isNew: true);
      copy.DatosIrpf.CopyPropertyValuesFromDto(sourceFicha.DatosIrpf, cloning: enMismaEmpresa, isNew: true);
      // The subkey is set only when both the key and the subkey are present on the source. It is
      // applied after the tax part has been copied.
      if
        (sourceFicha.DatosIrpf.ClavePercepcionIrpf != null && sourceFicha.DatosIrpf.SubClavePercepcionIrpf != null) {
        copy.DatosIrpf.WithSubClavePercepcionIrpf(sourceFicha.DatosIrpf.SubClavePercepcionIrpf);
      }

      // The occupation is a national code, kept in any company.
      copy.DatosIdentificacion.CodigoCNO = sourceFicha.DatosIdentificacion.CodigoCNO;
      // Work centre, contract, collective agreement and category belong to the company, so the
      // copy points to the same ones only in the same company.
      if (enMismaEmpresa) {
        copy.DatosIdentificacion.CentroTrabajo = sourceFicha.DatosIdentificacion.CentroTrabajo;
        copy.DatosContrato.Contrato = sourceFicha.DatosContrato.Contrato;
        copy.DatosIdentificacion.ConvenioColectivo = sourceFicha.DatosIdentificacion.ConvenioColectivo;
        copy.DatosIdentificacion.CategoriaConvenio = sourceFicha.DatosIdentificacion.CategoriaConvenio;
      }
      // Each child list is passed with a factory for blank items and the add method of the copy's
      // matching part.
      CloneList(sourceFicha.DatosContrato.Bonificaciones, () => TrabajadorFactory.CreateBonificacion(), copy.DatosContrato.AddBonificacion);
      CloneList(sourceFicha.DatosParametros.IndicadoresCalculo.CondicionesCalculoTrabajador, () => TrabajadorFactory.CreateCondicionCalculoTrabajador(), copy.DatosParametros.IndicadoresCalculo.AddCondicionCalculo);
      // Clears the conditions cloned on the line above and rebuilds them against the current
      // master conditions.
      CloneCondicionesCalculoTrabajador(sourceFicha, copy);
      CloneList(sourceFicha.DatosParametros.FormasPago.DatosCCCPago, () => TrabajadorFactory.CreateDatosCuentaPago(), copy.DatosParametros.FormasPago.AddDatosCCCPago);
      CloneList(sourceFicha.DatosIrpf.Ascendientes, () => DatosIrpfFactory.CreateAscendiente(), copy.DatosIrpf.AddAscendiente);
      CloneList(sourceFicha.DatosIrpf.Descendientes, () => DatosIrpfFactory.CreateDescendiente(), copy.DatosIrpf.AddDescendiente);
      CloneList(sourceFicha.DatosIrpf.ImportesFijosIrpf, () => DatosIrpfFactory.CreateImporteFijoIrpf(), copy.DatosIrpf.AddImporteFijo);
      CloneList(sourceFicha.DatosIrpf.CausasAAplicar, () => DatosIrpfFactory.CreateCausaRegularizacion(), copy.DatosIrpf.AddCausaRegularizacion);

      if (enMismaEmpresa) {
        // Each copied salary concept also gets copies of its associated concepts.
        CloneList(
                  sourceFicha.DatosConceptosSalariales.ConceptosSalarialesTrabajador,
                  () => TrabajadorFactory.CreateConceptoSalarialTrabajador(),
                  copy.DatosConceptosSalariales.AddConceptoSalarialTrabajador,
                  copyingHandler: (source, copied) => CopyConceptosSalarialesAsociados(source, copied));
        // The codes are taken from the copy's centre and agreement and from the target worker's
        // company. Any missing link gives an empty string; for example, a null trabajador leaves
        // CodigoEmpresa empty.
        foreach (var copy1 in copy.DatosConceptosSalariales.ConceptosSalarialesTrabajador)
        {
          copy1.CodigoCentro = copy.DatosIdentificacion.CentroTrabajo == null ? string.Empty : copy.DatosIdentificacion.CentroTrabajo.Codigo;
          // The agreement is cast to Convenio to reach its Codigo.
          copy1.CodigoConvenio = copy.DatosIdentificacion.ConvenioColectivo == null ? string.Empty : ((Convenio) copy.DatosIdentificacion.ConvenioColectivo).Codigo;
          copy1.CodigoEmpresa = trabajador == null || trabajador.Empresa == null || trabajador.Empresa.Empresa == null ? string.Empty : trabajador.Empresa.Empresa.Codigo;
        }
        // The record's salary data (salary reduction, estimated salaries, overtime, night and holiday
        // hour prices, day values, fixed contribution bases) go into the copy's part as well.
        copy.DatosConceptosSalariales.CopyPropertyValuesFromDto(sourceFicha.DatosConceptosSalariales, cloning: enMismaEmpresa, isNew: true);

        CloneList(sourceFicha.PagasExtra, () => TrabajadorFactory.CreatePagaExtra(), copy.AddPagaExtra);

        // Seniority data is rebuilt by the contract service rather than copied property by
        // property.
        copy.DatosAntiguedad = ContratoService.CloneAntiguedad(sourceFicha.DatosAntiguedad);
      }

      return copy;
    }

    /// <summary>
    /// Builds a fresh concept for each associated concept of the source and copies its values
    /// without the isNew flag. Its Parents are replaced by a new list holding fresh copies of each
    /// parent, so the clone shares no parent objects with the source. Each clone is then added to
    /// the copy.
    /// </summary>
    private void CopyConceptosSalarialesAsociados(ConceptoSalarialTrabajador source, ConceptoSalarialTrabajador copy) {
      foreach (var conceptoAsociado in source.ConceptosAsociados) {
        var conceptoAsociadoClon = TrabajadorFactory.CreateConceptoSalarialTrabajador();
        conceptoAsociadoClon = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(conceptoAsociadoClon, conceptoAsociado);
        conceptoAsociadoClon.Parents = new List<ConceptoSalarialTrabajador>();
        foreach (var cosiCuquita in conceptoAsociado.Parents) {
          var cosiCuquitaClon = TrabajadorFactory.CreateConceptoSalarialTrabajador();
          cosiCuquitaClon = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(cosiCuquitaClon, cosiCuquita);
          conceptoAsociadoClon.Parents.Add(cosiCuquitaClon);
        }
        copy.AddConceptoAsociado(conceptoAsociadoClon);
      }
    }
    /// <summary>
    /// Keeps only the conditions that exist both in the master list and in the source. For example,
    /// with masters A, B and C and a source holding A and C, the copy ends with A and C carrying
    /// the source's values. The values are written onto the objects returned by
    /// GetCondicionesCalculoTrabajador, matched by the == operator on CondicionCalculo.
    /// </summary>
    private void CloneCondicionesCalculoTrabajador(Ficha source, Ficha copy) {
      copy.DatosParametros.IndicadoresCalculo.CondicionesCalculoTrabajador.Clear();
      var condicionesCalculoTrabajador = GetCondicionesCalculoTrabajador();
      var clonedCondicionesCalculoTrabajador = new List<CondicionCalculoTrabajador>();
      foreach (var condicionCalculoTrabajador in condicionesCalculoTrabajador) {
        var originalCondicionCalculoTrabajador = source.DatosParametros.IndicadoresCalculo.CondicionesCalculoTrabajador.FirstOrDefault(p => p.CondicionCalculo == condicionCalculoTrabajador.CondicionCalculo);
        if (originalCondicionCalculoTrabajador == null)
          continue;
        var cond = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(condicionCalculoTrabajador, originalCondicionCalculoTrabajador);
        clonedCondicionesCalculoTrabajador.Add(cond);
      }

      // The copy's list is filled only after every match has been made.
      clonedCondicionesCalculoTrabajador.ForEach(c => copy.DatosParametros.IndicadoresCalculo.AddCondicionCalculo(c));
    }

    /// <summary>
    /// Gives the copy its own replicated instance of the source's condition type instead of the
    /// source's object.
    /// </summary>
    private void CopyCondicionCalculoTrabajador(CondicionCalculoTrabajador source, CondicionCalculoTrabajador copy) {
      var tipoCondicion = TrabajadorFactory.CreateTipoCondicionCalculoTrabajador();
      tipoCondicion = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(tipoCondicion, source.CondicionCalculo);
      copy.AssignCondicionCalculo(tipoCondicion);
    }

    #endregion

    #region Métodos públicos

    /// <summary>
    /// A new worker is created for the DTO's company with the default calculation conditions and
    /// tax key, and its company reference is taken from the DTO. Any other worker is loaded by its
    /// Id.
    /// </summary>
    public override Trabajador EntityFromDto(TrabajadorDto dto) {
      Trabajador trabajador;
      if (dto.IsNew) {
        trabajador =TrabajadorFactory.CreateTrabajador(dto.EmpresaId, GetCondicionesCalculoTrabajador(), GetDefaultClavePercepcionIrpf(), true);
        trabajador.Empresa = CopyReference<Trabajador, TrabajadorDto, Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.EmpresaLaboral>(trabajador, dto, "Empresa");
      } else {
        trabajador = RepositoryFactory.GetById<Trabajador>(dto.Id);
      }

      trabajador = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(trabajador, dto, ignoreEmpty: false);

      // The company id is checked only after the values have been copied. A zero id raises an
      // exception, so nothing is returned.
      if (dto.EmpresaId == 0) {
        throw new NullReferenceException("Empresa can't be null");
      }

      // Provincia, Pais and TipoDocumentoNif are replaced by the stored entities with the DTO's
      // ids. A null DTO reference leaves the entity's value as it is.
      if (dto.ProvinciaNacimiento != null) {
        trabajador.ProvinciaNacimiento = RepositoryFactory.GetById<Provincia>(dto.ProvinciaNacimiento.Id);
      }

      if (dto.Nacionalidad != null) {
        trabajador.Nacionalidad = RepositoryFactory.GetById<Pais>(dto.Nacionalidad.Id);
      }

      if (dto.TipoDocumento != null) {
        trabajador.TipoDocumento = RepositoryFactory.GetById<TipoDocumentoNif>(dto.TipoDocumento.Id);
      }

      if (dto.Ficha != null) {
        // A new record always gets number 1 and the default conditions and tax key. An existing
        // one is loaded by its Id before the DTO is applied to it.
        var ficha = dto.Ficha.IsNew ? TrabajadorFactory.CreateFicha(1, GetCondicionesCalculoTrabajador(), GetDefaultClavePercepcionIrpf()) : RepositoryFactory.GetById<Ficha>(dto.Ficha.Id);

        GetFichaFromFichaDto(ficha, dto.Ficha, dto, trabajador);

        // A transient record is appended. A stored one replaces the worker's record with the same
        // Numero at its index, and First throws if no record has that number.
        if (ficha.IsTransient()) {
          trabajador.AddFicha(ficha);
        }
        else {
          var fichaInStore = trabajador.Fichas.First(f => f.Numero == ficha.Numero);
          trabajador.Fichas[trabajador.Fichas.IndexOf(fichaInStore)] = ficha;
        }
      }

      return trabajador;
    }

    /// <summary>
    /// Fills an extra pay from its DTO.
    /// </summary>
    private void FillPagaExtra(PagaExtraTrabajador pagaExtraTrabajador, PagaExtraTrabajadorDto pagaExtraTrabajadorDto) {
      // The centre's extra pay is set only when none is set yet, the DTO names one and the
      // repository finds it.
      if (pagaExtraTrabajador.PagaExtraCentro == null) {
        if (pagaExtraTrabajadorDto.PagaExtraCentro != null) {
          var pe = RepositoryFactory.GetById<Domain.Entities.Empresas.Convenios.PagaExtra>(pagaExtraTrabajadorDto.PagaExtraCentro.Id);
          if (pe != null) {
            pagaExtraTrabajador.WithPagaExtraCentro(pe);
          }
        }
      }

      // Discount days are mapped only when the DTO carries a list, so a null list leaves the
      // entity's days as they are.
      if (pagaExtraTrabajadorDto.DiasDescuentoPagaExtra != null) {
        EntitiesFromDtos(pagaExtraTrabajador.DiasDescuentoPagaExtra, pagaExtraTrabajadorDto.DiasDescuentoPagaExtra, TrabajadorFactory.CreateDiasDescuentoPagaExtra, pagaExtraTrabajador.AddDiaDescuentoPagaExtra, false);
      }
    }

    #endregion
  }
}
