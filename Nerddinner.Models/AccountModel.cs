/*
 * Manages user accounts through the LINQ to SQL data context: creating, editing, deleting, logging
 * in and resetting passwords. Each method opens its own NerddinnerDataDataContext, so calls share
 * no state and each change is committed by that method's own SubmitChanges. Callers pass and
 * receive CommonDataModel.User objects, whose fields are copied into or out of the local
 * Models.User entity. Deletion removes dependent rows first (RSVPs, then hosted dinners, then the
 * user). The password reset stores a hash of the user's email built by ModelExtensions.ToSha1Hash.
 */
using System;
using System.Linq;
using Nerddinner.CommonDataModel;
using Nerddinner.Contracts.Model_Contracts;
using MVC4WPF;

namespace Nerddinner.Models
{
    public class AccountModel : ModelBase,IAccountModel
    {
        protected override void ConfigureModel()
        {
        }

        /// <summary>
        /// Returns the same object it was given, not a row read back from the database. The name
        /// check and the insert are separate queries, and a name that is already present makes it
        /// throw instead of inserting.
        /// </summary>
        public Nerddinner.CommonDataModel.User CreateUser(Nerddinner.CommonDataModel.User user)
        {
            var dataModel = new NerddinnerDataDataContext();
            var newUser = new Models.User
            {
                Dinners = null,
                Email = user.Email,
                Password = user.Password,
                Rsvps = null,
                UserName = user.UserName
            };

            //check if that user already exists ... then throw if they do!
            if (!dataModel.Users.Select(x => x.UserName).Contains(newUser.UserName))
            {
                dataModel.Users.InsertOnSubmit(newUser);
                dataModel.SubmitChanges();
                return user;
            }
            else
            {
                throw new Exception("That user name already exists. Please try another.");
            }
        }

        public void EditUser(Nerddinner.CommonDataModel.User user)
        {
            var dataModel = new NerddinnerDataDataContext();
            // Single throws if no row, or more than one row, has this name. Only Email and
            // Password are copied, so the user name acts as the lookup key and cannot be changed
            // here.
            var dbu = dataModel.Users.Single(users => users.UserName == user.UserName);
            //got the user .... just update the mutable properties....
            dbu.Email = user.Email;
            dbu.Password = user.Password;
            dataModel.SubmitChanges();
        }

        public void DeleteUser(Nerddinner.CommonDataModel.User user)
        {
            try
            {
                // The hosted dinner ids are materialised with ToList so the RSVP query can test
                // them as a local list.
                var dataModel = new NerddinnerDataDataContext();
                //We need to remove the RSVPs on the dinners that the user is hosting.
                var hostedDinnerIDs = dataModel.Dinners
                                          .Where(dinners => dinners.HostedBy == user.UserName)
                                          .Select(dinners => dinners.DinnerId)
                                          .ToList();

                // Selects both the user's own RSVPs and every RSVP on dinners they host. For
                // example, a dinner this user hosts with three guests loses all three RSVPs.
                var rsvpsToDelete = dataModel.Rsvps
                                        .Where(rsvp => rsvp.AttendeeName == user.UserName ||
                                                       hostedDinnerIDs.Contains(rsvp.DinnerId));

                dataModel.Rsvps.DeleteAllOnSubmit(rsvpsToDelete);
                // RSVPs are submitted before dinners are deleted, and dinners before the user, so
                // each row goes only after the rows that point at it are gone.
                dataModel.SubmitChanges();

                //Now we need to remove all of the dinners that the user is hosting.
                var dinnersToDelete = dataModel.Dinners
                                          .Where(dinners => dinners.HostedBy == user.UserName)
                                          .Select(dinners => dinners);

                dataModel.Dinners.DeleteAllOnSubmit(dinnersToDelete);
                dataModel.SubmitChanges();

                //Finally, we can remove the user.
                var usersToDelete = dataModel.Users
                                        .Where(users => users.UserName == user.UserName);

                dataModel.Users.DeleteAllOnSubmit(usersToDelete);
                dataModel.SubmitChanges();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns null when no row matches both name and password, and SingleOrDefault throws if
        /// several do. The projection builds the common User inside the query, so no entity object
        /// is returned.
        /// </summary>
        public Nerddinner.CommonDataModel.User Login(string userName, string password)
        {
            var dataModel = new NerddinnerDataDataContext();
            var user = dataModel.Users
                          .Where(u => u.UserName == userName &&
                                      u.Password == password)
                          .Select(u => new Nerddinner.CommonDataModel.User
                          {
                              Email = u.Email,
                              Password = u.Password,
                              UserName = u.UserName
                          })
                           .SingleOrDefault();
            return user;
        }

        /// <summary>
        /// Throws for an unknown name. Otherwise the stored password becomes the Base64 SHA-1 hash
        /// of the user's email, so the new password can be derived from the email alone.
        /// </summary>
        public void ForgotPassword(string userName)
        {
            var dataModel = new NerddinnerDataDataContext();
            var dbu = dataModel.Users.SingleOrDefault(users => users.UserName == userName);
            if (dbu == null)
            {
                throw new Exception("That user name does not exist.");
            }
            dbu.Password = dbu.Email.ToSha1Hash();
            dataModel.SubmitChanges();
        }

        private void ReleaseContractResources()
        {
        }
    }
}
