using System;
using System.Runtime.Serialization;

namespace Ralrolio.Core.Application.Dto.Base
{
    /// <summary>
    /// A DTO with an integer key.
    /// </summary>
    [DataContract]
    [Serializable]
    public abstract class BaseDto : BaseDtoWithTypeId<int>
    {
    }
}
