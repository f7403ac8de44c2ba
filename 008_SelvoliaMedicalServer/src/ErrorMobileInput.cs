/*
 * SQLite-mapped record of an error raised on mobile software: message, stack trace, user, push
 * date and software mark, keyed by ErrorId. Id mirrors ErrorId for the item interfaces, and the
 * Ignore attribute keeps both Id and FullIdentifier out of the table.
 */
using Selvolia.Medical.Objects;
using System;
using SQLite;
using Selvolia.Data.Entity;

namespace Selvolia.Medical.Server
{
    [SQLite.Table("ErrorMobileInput")]
    public class ErrorMobileInput : IItem, IItemId<Guid>, IFullIdItem
    {
        [PrimaryKey]
        public Guid ErrorId { get; set; }

        public DateTime CreationDate { get; set; }
        public string Message { get; set; }
        public string StackTrace { get; set; }

        public Guid UserId { get; set; }
        public DateTime? PushedDate { get; set; }

        public eMobileSoftwareMark Software { get; set; }

        [Ignore]
        public Guid Id => ErrorId;

		[Ignore]
		public Objects.AppFullIdentifier FullIdentifier { get; set; }
	}
}
