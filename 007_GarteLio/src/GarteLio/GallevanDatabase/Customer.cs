/*
 * Maps a customer row for LINQ to SQL: a key, a short ID of up to 32 characters, the linked
 * contact record and the customer's jobs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;


using Linq = System.Data.Linq.Mapping;

namespace GarteLio.GallevanDatabase
{    
    [Linq.Table(Name = "dbo.Customers")]
    public class Customer
    {
        private Guid customerID;
        private Guid contactInfoUID;
        private string id;
        private ContactInfo contactInfo;
        private ICollection<Job> jobs;

        public Customer()
        {
        }

        [Key]
        [Linq.Column(IsPrimaryKey = true)]
        public Guid CustomerID
        {
            get => customerID;
            set => customerID = value;
        }

        [Linq.Column]

        public Guid ContactInfoUID
        {
            get  => contactInfoUID;
            set  => contactInfoUID = value;
        }

        [StringLength(32)]
        [Linq.Column]
        public string ID
        {
            get => id;
            set => id = value;
        }

        /// <summary>
        /// Joins this row's ContactInfoUID to ContactInfo.ContactInfoID; IsForeignKey marks this
        /// side as the one holding the key.
        /// </summary>
        [Linq.Association(ThisKey = "ContactInfoUID", OtherKey = "ContactInfoID", IsForeignKey = true)]
        public virtual ContactInfo ContactInfo
        {
            get => contactInfo;
            set => contactInfo = value;
        }

        /// <summary>
        /// Each read builds a new array snapshot, so later changes to Jobs show only on the next
        /// read; a null Jobs gives an empty array.
        /// </summary>
        public Job[] JobListForBinding => Jobs != null ? Jobs.ToArray() : new Job[0];

        public virtual ICollection<Job> Jobs
        {
            get => jobs;
            set => jobs = value;
        }
    }
}
