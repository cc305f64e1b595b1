/*
 * Declares the clinic's details that print output reads, each as a read-only string.
 */
namespace ZenveNo.DatabaseInterface
{
    /// <summary>
    /// The clinic's details as the database keeps them, for printing.
    /// </summary>
    public interface IClinic
    {
        string UniqueId { get; }
        string Name { get; }
        string CompanyNumber { get; }
        string Address1 { get; }
        string Address2 { get; }
        string City { get; }
        string ZipCode { get; }
        string State { get; }
        string County { get; }
        string CountryId { get; }
        string Telephone { get; }
        string FaxNumber { get; }
        string Email { get; }
        /// <summary>
        /// The creation and update dates are strings here, unlike IClient's DateTime members, so
        /// callers show or parse them as they are.
        /// </summary>
        string CreateDate { get; }
        string UpdateDate { get; }
    }
}
