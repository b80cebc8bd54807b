namespace Ralrolio.Core.Application.Dto.Base
{
    /// <summary>
    /// Chaining helpers for DTOs.
    /// </summary>
    public static class DtoExtensions
    {
        /// <summary>
        /// Sets the key and hands the same DTO back.
        /// </summary>
        public static TDto SetId<TDto, TId>(this TDto dto, TId id) where TDto : BaseDtoWithTypeId<TId>
        {
            dto.Id = id;
            return dto;
        }
    }
}
