namespace Ralrolio.Core.Domain.Entities.Security
{
    /// <summary>
    /// A user that signs in with a user name and a hashed password.
    /// </summary>
    public interface IUser
    {
        int Id { get; }

        string UserName { get; set; }

        string Name { get; set; }

        string Surname { get; set; }

        string HashedPassword { get; set; }
    }
}
