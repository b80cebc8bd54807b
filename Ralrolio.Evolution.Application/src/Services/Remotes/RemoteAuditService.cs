/*
 * Exposes audit queries by forwarding each call, as a lambda over IAuditService, to the inherited
 * Invoke, so callers use the same interface whether audits come from here or elsewhere.
 */
using Ralrolio.Core.Application.Dto.Audit;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Evolution.WCF.Client;
using System;
using System.Collections.Generic;

namespace Ralrolio.Evolution.Application.Services.Remotes
{

	public class RemoteAuditService : InvokationService, IAuditService
	{
		public RemoteAuditService(IConfigurationProvider configurationProvider)
			: base(configurationProvider)
		{
		}

		public IList<AuditDto> GetAllAudits()
		{
			return Invoke<IAuditService, IList<AuditDto>>(p => p.GetAllAudits());
		}
		/// <summary>
		/// All four filters are passed through unchanged, nulls included, and no filtering happens
		/// in this class.
		/// </summary>
		public IList<AuditDto> GetAllAudits(string tabla, string usuario, DateTime? fechaInicio, DateTime? fechaFinal)
		{
			return Invoke<IAuditService, IList<AuditDto>>(p => p.GetAllAudits(tabla, usuario, fechaInicio, fechaFinal));
		}

	}
}
