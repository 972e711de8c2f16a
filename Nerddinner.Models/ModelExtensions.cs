/*
 * Copies dinners, RSVPs and users between the local LINQ to SQL entities and the CommonDataModel
 * types shared with callers, field by field, with one ToCommon and one ToLocal overload per type.
 * ToCommon for a dinner also converts its RSVPs into a new ObservableCollection, while ToLocal for
 * a dinner leaves RSVPs out, so a round trip drops them. ToSha1Hash supplies the string hash that
 * AccountModel uses when resetting a password.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace Nerddinner.Models
{
    public static class ModelExtensions
    {
        public static global::Nerddinner.CommonDataModel.Dinner ToCommon(this Dinner dinner)
        {
            var newDinner = new global::Nerddinner.CommonDataModel.Dinner
            {
                Address = dinner.Address,
                ContactPhone = dinner.ContactPhone,
                Country = dinner.Country,
                Description = dinner.Description,
                DinnerId = dinner.DinnerId,
                EventDate = dinner.EventDate,
                HostedBy = dinner.HostedBy,
                Latitude = dinner.Latitude,
                Longitude = dinner.Longitude,
                Rsvps = new System.Collections.ObjectModel.ObservableCollection<global::Nerddinner.CommonDataModel.Rsvp>(dinner.Rsvps.Select(x => x.ToCommon()).ToList()),
                Title = dinner.Title
            };

            return newDinner;
        }

        public static global::Nerddinner.CommonDataModel.Rsvp ToCommon(this Rsvp rsvp)
        {
            var newRsvp = new global::Nerddinner.CommonDataModel.Rsvp
            {
                AttendeeName = rsvp.AttendeeName,
                DinnerId = rsvp.DinnerId,
                RsvpId = rsvp.RsvpId
            };

            return newRsvp;
        }

        public static global::Nerddinner.CommonDataModel.User ToCommon(this User user)
        {
            var newUser = new global::Nerddinner.CommonDataModel.User
            {
                Email = user.Email,
                Password = user.Password,
                UserName = user.UserName
            };

            return newUser;
        }

        //Go local ....
        public static Dinner ToLocal(this global::Nerddinner.CommonDataModel.Dinner dinner)
        {
            // Rsvps is not set, so the local dinner carries none of the common dinner's RSVPs.
            // Callers must add them separately when needed.
            var newDinner = new Dinner
            {
                Address = dinner.Address,
                ContactPhone = dinner.ContactPhone,
                Country = dinner.Country,
                Description = dinner.Description,
                DinnerId = dinner.DinnerId,
                EventDate = dinner.EventDate,
                HostedBy = dinner.HostedBy,
                Latitude = dinner.Latitude,
                Longitude = dinner.Longitude,
                Title = dinner.Title
            };

            return newDinner;
        }

        public static Rsvp ToLocal(this global::Nerddinner.CommonDataModel.Rsvp rsvp)
        {
            var newRsvp = new Rsvp
            {
                AttendeeName = rsvp.AttendeeName,
                DinnerId = rsvp.DinnerId,
                RsvpId = rsvp.RsvpId
            };

            return newRsvp;
        }

        public static User ToLocal(this global::Nerddinner.CommonDataModel.User user)
        {
            var newUser = new User
            {
                Email = user.Email,
                Password = user.Password,
                UserName = user.UserName
            };

            return newUser;
        }

        /// <summary>
        /// An extension method that creates an Sha1 hash of the provided string.
        /// Used here to hash the user's e-mail address for the 'forgot password' function.
        /// </summary>
        public static string ToSha1Hash(this string toHash)
        {
            // SHA1.Create returns a disposable algorithm instance, which the using block releases
            // after the hash is read.
            using (var hash = SHA1.Create())
            {
                // UnicodeEncoding is UTF-16 little-endian, so each character gives two bytes.
                // Hashing the same text as UTF-8 would yield a different result, and reset
                // passwords depend on this choice.
                var encoder = new UnicodeEncoding();
                // GetBytes throws ArgumentNullException for a null string, so a user with no email
                // cannot get a reset password.
                var bytes = encoder.GetBytes(toHash);
                // The return value of ComputeHash is ignored. The digest is read back from the
                // Hash property instead, which holds the 20-byte result and encodes to a
                // 28-character Base64 string.
                hash.ComputeHash(bytes);
                return Convert.ToBase64String(hash.Hash);
            }
        }
    }
}
