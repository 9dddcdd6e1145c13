/*
 * Shows an authorised, routed Blazor page that lists polling-station users in a searchable, paged
 * table, with the markup built by hand in BuildRenderTree. OnInitializedAsync fills an in-memory
 * list of 180 sample users, all sharing one assignment list, and then clears Loading. Each render
 * walks the whole list once. SearchMatch applies the text filter and advances a running counter
 * shared across the render. PageMatch reads that counter to keep only the current page's rows, and
 * the counter's final value goes to PagingControl as the match total. The search box, the pager's
 * page callback and AddNewUser's user callback change the filter, the page or the list, and each
 * one zeroes the counter so the next render starts counting at 1.
 */
using DigitalPollingStation_RO.Model.Models;
using DigitalPollingStation_RO_Frontend.Components;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace DigitalPollingStation_RO_Frontend.Pages
{
    /// <summary>
    /// The page is only reachable by signed-in users. Access is checked before the component
    /// renders.
    /// </summary>
    [Authorize]
    [Route("/UserManagement")]
    public class UserManagement : ComponentBase
    {
        /// <summary>
        /// The page size used both by PageMatch and by PagingControl. With the 180 sample users and
        /// no filter, that gives 23 pages, the last holding 4 rows.
        /// </summary>
        private int _rowsPerPage = 8;
        /// <summary>
        /// The page number is 1-based. PageMatch treats page 1 as rows 1 to 8.
        /// </summary>
        private int _pageNumber = 1;
        /// <summary>
        /// Backing field for SearchText. It stays null until the first input event and is written
        /// only through the SearchText setter, so every change of filter also resets the page
        /// number and the counter. SearchMatch and the input binding both read the property, never
        /// this field directly.
        /// </summary>
        private string? _searchText;
        /// <summary>
        /// This counts the users that have matched the search so far in the current render. It
        /// rises as the table body is built and is never stored per user. After the loop it holds
        /// the total match count, which is handed to PagingControl. It is set back to 0 only by the
        /// SearchText setter, by SelectPage and by AddUser.
        /// </summary>
        private int _rowCounter = 0;
        /// <summary>
        /// The input is bound through this property rather than the field, so every edit also
        /// restarts paging.
        /// </summary>
        private string SearchText
        {
            // The value is null until the user first types. The null-forgiving operator only
            // silences the warning. SearchMatch and BindConverter both receive the null as it is.
            get { return _searchText!; }
            // The binder created for the search input calls this setter with the current text of
            // the box on each input event. The component then renders again, so the new filter,
            // page and counter all apply in the same render.
            set
            {
                // A new filter can leave the old page number past the last page of matches. Going
                // back to page 1 and zeroing the counter keeps the first matches visible.
                _searchText = value;
                // Zeroing here means the render that follows a keystroke counts matches under the
                // new filter from 1. If it were left at an earlier total, say 180 after an
                // unfiltered render, the first new match would be counted as 181 and would fall
                // outside page 1's window of 1 to 8.
                _rowCounter = 0;
                // Page 1 exists under any filter. For example, filter "3" matches 45 users. A
                // previous page 23 would start after position 176, well past those 45, and the
                // table body would come out empty.
                _pageNumber = 1;
            }
        }
        /// <summary>
        /// This stays true until the sample list is assigned. While the list is still empty,
        /// BuildRenderTree shows the loading text instead of "No users found".
        /// </summary>
        private bool Loading { get; set; } = true;
        /// <summary>
        /// This starts as an empty list rather than null, so the first render, before
        /// initialisation finishes, can count it safely.
        /// </summary>
        private IEnumerable<PollingStationUser> Users { get; set; } = new List<PollingStationUser>();
        /// <summary>
        /// The users are built here in memory. No await happens, so the list is in place before the
        /// first render that follows initialisation.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            // This one assignment list is shared by reference with every user below.
            var userAssignments = new List<UserAssignment>() {
                new UserAssignment{ AssignmentId = 1, Role = "PO", Election = "District & Parish Elections 4 May 2023", PollingStation = "AB-1, AB-2" },
                new UserAssignment{ AssignmentId = 2, Role = "PO", Election = "District & Parish Elections 4 May 2024", PollingStation = "AB-1, AB-2" },
                new UserAssignment{ AssignmentId = 3, Role = "PO", Election = "District & Parish Elections 4 May 2025", PollingStation = "AB-1, AB-2" },
                new UserAssignment{ AssignmentId = 4, Role = "PO", Election = "District & Parish Elections 4 May 2026", PollingStation = "AB-1, AB-2" },
            };
            // The UserId values must stay distinct, because BuildRenderTree uses them as render
            // keys.
            Users = new List<PollingStationUser>(){
                new PollingStationUser{ UserId = 1, Forename = "Sam", Surname = "Taylor", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(2023,4,30), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 2, Forename = "Lee", Surname = "Morgan", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(2022,1,5), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 3, Forename = "Chris", Surname = "Baker", Email = @"Sam.Taylor@mail.example", LockedOut = true, LastLogin = new DateTime(2023,2,1), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 4, Forename = "Jordan", Surname = "Ellis", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(2023,4,30), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 5, Forename = "Robin", Surname = "Hayes", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(1900,1,1), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 6, Forename = "Sam1", Surname = "Taylor", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(2023,4,30), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 7, Forename = "Lee1", Surname = "Morgan", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(2022,1,5), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 8, Forename = "Chris1", Surname = "Baker", Email = @"Sam.Taylor@mail.example", LockedOut = true, LastLogin = new DateTime(2023,2,1), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 9, Forename = "Jordan1", Surname = "Ellis", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(2023,4,30), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 10, Forename = "Robin1", Surname = "Hayes", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(1900,1,1), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 11, Forename = "Sam2", Surname = "Taylor", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(2023,4,30), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 12, Forename = "Lee2", Surname = "Morgan", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(2022,1,5), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 13, Forename = "Chris2", Surname = "Baker", Email = @"Sam.Taylor@mail.example", LockedOut = true, LastLogin = new DateTime(2023,2,1), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 14, Forename = "Jordan2", Surname = "Ellis", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(2023,4,30), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 15, Forename = "Robin2", Surname = "Hayes", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(1900,1,1), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 16, Forename = "Sam3", Surname = "Taylor", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(2023,4,30), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 17, Forename = "Lee3", Surname = "Morgan", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(2022,1,5), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 18, Forename = "Chris3", Surname = "Baker", Email = @"Sam.Taylor@mail.example", LockedOut = true, LastLogin = new DateTime(2023,2,1), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 19, Forename = "Jordan3", Surname = "Ellis", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(2023,4,30), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 20, Forename = "Robin3", Surname = "Hayes", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(1900,1,1), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 21, Forename = "Sam", Surname = "Taylor", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(2023,4,30), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 22, Forename = "Lee", Surname = "Morgan", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(2022,1,5), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 23, Forename = "Chris", Surname = "Baker", Email = @"Sam.Taylor@mail.example", LockedOut = true, LastLogin = new DateTime(2023,2,1), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 24, Forename = "Jordan", Surname = "Ellis", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(2023,4,30), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 25, Forename = "Robin", Surname = "Hayes", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(1900,1,1), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 26, Forename = "Sam1", Surname = "Taylor", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(2023,4,30), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 27, Forename = "Lee1", Surname = "Morgan", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(2022,1,5), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 28, Forename = "Chris1", Surname = "Baker", Email = @"Sam.Taylor@mail.example", LockedOut = true, LastLogin = new DateTime(2023,2,1), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 29, Forename = "Jordan1", Surname = "Ellis", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(2023,4,30), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 210, Forename = "Robin1", Surname = "Hayes", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(1900,1,1), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 211, Forename = "Sam2", Surname = "Taylor", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(2023,4,30), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 212, Forename = "Lee2", Surname = "Morgan", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(2022,1,5), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 213, Forename = "Chris2", Surname = "Baker", Email = @"Sam.Taylor@mail.example", LockedOut = true, LastLogin = new DateTime(2023,2,1), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 214, Forename = "Jordan2", Surname = "Ellis", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(2023,4,30), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 215, Forename = "Robin2", Surname = "Hayes", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(1900,1,1), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 216, Forename = "Sam3", Surname = "Taylor", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(2023,4,30), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 217, Forename = "Lee3", Surname = "Morgan", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(2022,1,5), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 218, Forename = "Chris3", Surname = "Baker", Email = @"Sam.Taylor@mail.example", LockedOut = true, LastLogin = new DateTime(2023,2,1), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 219, Forename = "Jordan3", Surname = "Ellis", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(2023,4,30), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 220, Forename = "Robin3", Surname = "Hayes", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(1900,1,1), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 31, Forename = "Sam", Surname = "Taylor", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(2023,4,30), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 32, Forename = "Lee", Surname = "Morgan", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(2022,1,5), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 33, Forename = "Chris", Surname = "Baker", Email = @"Sam.Taylor@mail.example", LockedOut = true, LastLogin = new DateTime(2023,2,1), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 34, Forename = "Jordan", Surname = "Ellis", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(2023,4,30), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 35, Forename = "Robin", Surname = "Hayes", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(1900,1,1), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 36, Forename = "Sam1", Surname = "Taylor", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(2023,4,30), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 37, Forename = "Lee1", Surname = "Morgan", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(2022,1,5), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 38, Forename = "Chris1", Surname = "Baker", Email = @"Sam.Taylor@mail.example", LockedOut = true, LastLogin = new DateTime(2023,2,1), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 39, Forename = "Jordan1", Surname = "Ellis", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(2023,4,30), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 310, Forename = "Robin1", Surname = "Hayes", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(1900,1,1), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 311, Forename = "Sam2", Surname = "Taylor", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(2023,4,30), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 312, Forename = "Lee2", Surname = "Morgan", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(2022,1,5), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 313, Forename = "Chris2", Surname = "Baker", Email = @"Sam.Taylor@mail.example", LockedOut = true, LastLogin = new DateTime(2023,2,1), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 314, Forename = "Jordan2", Surname = "Ellis", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(2023,4,30), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 315, Forename = "Robin2", Surname = "Hayes", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(1900,1,1), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 316, Forename = "Sam3", Surname = "Taylor", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(2023,4,30), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 317, Forename = "Lee3", Surname = "Morgan", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(2022,1,5), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 318, Forename = "Chris3", Surname = "Baker", Email = @"Sam.Taylor@mail.example", LockedOut = true, LastLogin = new DateTime(2023,2,1), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 319, Forename = "Jordan3", Surname = "Ellis", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(2023,4,30), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 320, Forename = "Robin3", Surname = "Hayes", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(1900,1,1), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 41, Forename = "Sam", Surname = "Taylor", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(2023,4,30), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 42, Forename = "Lee", Surname = "Morgan", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(2022,1,5), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 43, Forename = "Chris", Surname = "Baker", Email = @"Sam.Taylor@mail.example", LockedOut = true, LastLogin = new DateTime(2023,2,1), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 44, Forename = "Jordan", Surname = "Ellis", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(2023,4,30), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 45, Forename = "Robin", Surname = "Hayes", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(1900,1,1), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 46, Forename = "Sam1", Surname = "Taylor", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(2023,4,30), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 47, Forename = "Lee1", Surname = "Morgan", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(2022,1,5), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 48, Forename = "Chris1", Surname = "Baker", Email = @"Sam.Taylor@mail.example", LockedOut = true, LastLogin = new DateTime(2023,2,1), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 49, Forename = "Jordan1", Surname = "Ellis", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(2023,4,30), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 410, Forename = "Robin1", Surname = "Hayes", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(1900,1,1), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 411, Forename = "Sam2", Surname = "Taylor", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(2023,4,30), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 412, Forename = "Lee2", Surname = "Morgan", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(2022,1,5), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 413, Forename = "Chris2", Surname = "Baker", Email = @"Sam.Taylor@mail.example", LockedOut = true, LastLogin = new DateTime(2023,2,1), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 414, Forename = "Jordan2", Surname = "Ellis", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(2023,4,30), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 415, Forename = "Robin2", Surname = "Hayes", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(1900,1,1), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 416, Forename = "Sam3", Surname = "Taylor", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(2023,4,30), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 417, Forename = "Lee3", Surname = "Morgan", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(2022,1,5), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 418, Forename = "Chris3", Surname = "Baker", Email = @"Sam.Taylor@mail.example", LockedOut = true, LastLogin = new DateTime(2023,2,1), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 419, Forename = "Jordan3", Surname = "Ellis", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(2023,4,30), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 420, Forename = "Robin3", Surname = "Hayes", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(1900,1,1), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 51, Forename = "Sam", Surname = "Taylor", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(2023,4,30), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 52, Forename = "Lee", Surname = "Morgan", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(2022,1,5), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 53, Forename = "Chris", Surname = "Baker", Email = @"Sam.Taylor@mail.example", LockedOut = true, LastLogin = new DateTime(2023,2,1), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 54, Forename = "Jordan", Surname = "Ellis", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(2023,4,30), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 55, Forename = "Robin", Surname = "Hayes", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(1900,1,1), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 56, Forename = "Sam1", Surname = "Taylor", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(2023,4,30), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 57, Forename = "Lee1", Surname = "Morgan", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(2022,1,5), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 58, Forename = "Chris1", Surname = "Baker", Email = @"Sam.Taylor@mail.example", LockedOut = true, LastLogin = new DateTime(2023,2,1), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 59, Forename = "Jordan1", Surname = "Ellis", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(2023,4,30), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 510, Forename = "Robin1", Surname = "Hayes", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(1900,1,1), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 511, Forename = "Sam2", Surname = "Taylor", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(2023,4,30), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 512, Forename = "Lee2", Surname = "Morgan", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(2022,1,5), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 513, Forename = "Chris2", Surname = "Baker", Email = @"Sam.Taylor@mail.example", LockedOut = true, LastLogin = new DateTime(2023,2,1), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 514, Forename = "Jordan2", Surname = "Ellis", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(2023,4,30), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 515, Forename = "Robin2", Surname = "Hayes", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(1900,1,1), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 516, Forename = "Sam3", Surname = "Taylor", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(2023,4,30), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 517, Forename = "Lee3", Surname = "Morgan", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(2022,1,5), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 518, Forename = "Chris3", Surname = "Baker", Email = @"Sam.Taylor@mail.example", LockedOut = true, LastLogin = new DateTime(2023,2,1), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 519, Forename = "Jordan3", Surname = "Ellis", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(2023,4,30), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 520, Forename = "Robin3", Surname = "Hayes", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(1900,1,1), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 61, Forename = "Sam", Surname = "Taylor", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(2023,4,30), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 62, Forename = "Lee", Surname = "Morgan", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(2022,1,5), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 63, Forename = "Chris", Surname = "Baker", Email = @"Sam.Taylor@mail.example", LockedOut = true, LastLogin = new DateTime(2023,2,1), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 64, Forename = "Jordan", Surname = "Ellis", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(2023,4,30), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 65, Forename = "Robin", Surname = "Hayes", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(1900,1,1), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 66, Forename = "Sam1", Surname = "Taylor", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(2023,4,30), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 67, Forename = "Lee1", Surname = "Morgan", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(2022,1,5), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 68, Forename = "Chris1", Surname = "Baker", Email = @"Sam.Taylor@mail.example", LockedOut = true, LastLogin = new DateTime(2023,2,1), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 69, Forename = "Jordan1", Surname = "Ellis", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(2023,4,30), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 610, Forename = "Robin1", Surname = "Hayes", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(1900,1,1), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 611, Forename = "Sam2", Surname = "Taylor", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(2023,4,30), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 612, Forename = "Lee2", Surname = "Morgan", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(2022,1,5), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 613, Forename = "Chris2", Surname = "Baker", Email = @"Sam.Taylor@mail.example", LockedOut = true, LastLogin = new DateTime(2023,2,1), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 614, Forename = "Jordan2", Surname = "Ellis", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(2023,4,30), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 615, Forename = "Robin2", Surname = "Hayes", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(1900,1,1), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 616, Forename = "Sam3", Surname = "Taylor", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(2023,4,30), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 617, Forename = "Lee3", Surname = "Morgan", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(2022,1,5), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 618, Forename = "Chris3", Surname = "Baker", Email = @"Sam.Taylor@mail.example", LockedOut = true, LastLogin = new DateTime(2023,2,1), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 619, Forename = "Jordan3", Surname = "Ellis", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(2023,4,30), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 620, Forename = "Robin3", Surname = "Hayes", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(1900,1,1), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 71, Forename = "Sam", Surname = "Taylor", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(2023,4,30), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 72, Forename = "Lee", Surname = "Morgan", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(2022,1,5), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 73, Forename = "Chris", Surname = "Baker", Email = @"Sam.Taylor@mail.example", LockedOut = true, LastLogin = new DateTime(2023,2,1), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 74, Forename = "Jordan", Surname = "Ellis", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(2023,4,30), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 75, Forename = "Robin", Surname = "Hayes", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(1900,1,1), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 76, Forename = "Sam1", Surname = "Taylor", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(2023,4,30), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 77, Forename = "Lee1", Surname = "Morgan", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(2022,1,5), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 78, Forename = "Chris1", Surname = "Baker", Email = @"Sam.Taylor@mail.example", LockedOut = true, LastLogin = new DateTime(2023,2,1), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 79, Forename = "Jordan1", Surname = "Ellis", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(2023,4,30), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 710, Forename = "Robin1", Surname = "Hayes", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(1900,1,1), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 711, Forename = "Sam2", Surname = "Taylor", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(2023,4,30), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 712, Forename = "Lee2", Surname = "Morgan", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(2022,1,5), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 713, Forename = "Chris2", Surname = "Baker", Email = @"Sam.Taylor@mail.example", LockedOut = true, LastLogin = new DateTime(2023,2,1), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 714, Forename = "Jordan2", Surname = "Ellis", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(2023,4,30), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 715, Forename = "Robin2", Surname = "Hayes", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(1900,1,1), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 716, Forename = "Sam3", Surname = "Taylor", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(2023,4,30), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 717, Forename = "Lee3", Surname = "Morgan", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(2022,1,5), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 718, Forename = "Chris3", Surname = "Baker", Email = @"Sam.Taylor@mail.example", LockedOut = true, LastLogin = new DateTime(2023,2,1), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 719, Forename = "Jordan3", Surname = "Ellis", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(2023,4,30), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 720, Forename = "Robin3", Surname = "Hayes", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(1900,1,1), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 81, Forename = "Sam", Surname = "Taylor", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(2023,4,30), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 82, Forename = "Lee", Surname = "Morgan", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(2022,1,5), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 83, Forename = "Chris", Surname = "Baker", Email = @"Sam.Taylor@mail.example", LockedOut = true, LastLogin = new DateTime(2023,2,1), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 84, Forename = "Jordan", Surname = "Ellis", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(2023,4,30), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 85, Forename = "Robin", Surname = "Hayes", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(1900,1,1), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 86, Forename = "Sam1", Surname = "Taylor", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(2023,4,30), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 87, Forename = "Lee1", Surname = "Morgan", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(2022,1,5), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 88, Forename = "Chris1", Surname = "Baker", Email = @"Sam.Taylor@mail.example", LockedOut = true, LastLogin = new DateTime(2023,2,1), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 89, Forename = "Jordan1", Surname = "Ellis", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(2023,4,30), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 810, Forename = "Robin1", Surname = "Hayes", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(1900,1,1), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 811, Forename = "Sam2", Surname = "Taylor", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(2023,4,30), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 812, Forename = "Lee2", Surname = "Morgan", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(2022,1,5), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 813, Forename = "Chris2", Surname = "Baker", Email = @"Sam.Taylor@mail.example", LockedOut = true, LastLogin = new DateTime(2023,2,1), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 814, Forename = "Jordan2", Surname = "Ellis", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(2023,4,30), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 815, Forename = "Robin2", Surname = "Hayes", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(1900,1,1), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 816, Forename = "Sam3", Surname = "Taylor", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(2023,4,30), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 817, Forename = "Lee3", Surname = "Morgan", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(2022,1,5), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 818, Forename = "Chris3", Surname = "Baker", Email = @"Sam.Taylor@mail.example", LockedOut = true, LastLogin = new DateTime(2023,2,1), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 819, Forename = "Jordan3", Surname = "Ellis", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(2023,4,30), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 820, Forename = "Robin3", Surname = "Hayes", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(1900,1,1), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 91, Forename = "Sam", Surname = "Taylor", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(2023,4,30), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 92, Forename = "Lee", Surname = "Morgan", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(2022,1,5), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 93, Forename = "Chris", Surname = "Baker", Email = @"Sam.Taylor@mail.example", LockedOut = true, LastLogin = new DateTime(2023,2,1), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 94, Forename = "Jordan", Surname = "Ellis", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(2023,4,30), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 95, Forename = "Robin", Surname = "Hayes", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(1900,1,1), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 96, Forename = "Sam1", Surname = "Taylor", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(2023,4,30), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 97, Forename = "Lee1", Surname = "Morgan", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(2022,1,5), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 98, Forename = "Chris1", Surname = "Baker", Email = @"Sam.Taylor@mail.example", LockedOut = true, LastLogin = new DateTime(2023,2,1), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 99, Forename = "Jordan1", Surname = "Ellis", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(2023,4,30), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 910, Forename = "Robin1", Surname = "Hayes", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(1900,1,1), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 911, Forename = "Sam2", Surname = "Taylor", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(2023,4,30), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 912, Forename = "Lee2", Surname = "Morgan", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(2022,1,5), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 913, Forename = "Chris2", Surname = "Baker", Email = @"Sam.Taylor@mail.example", LockedOut = true, LastLogin = new DateTime(2023,2,1), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 914, Forename = "Jordan2", Surname = "Ellis", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(2023,4,30), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 915, Forename = "Robin2", Surname = "Hayes", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(1900,1,1), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 916, Forename = "Sam3", Surname = "Taylor", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(2023,4,30), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 917, Forename = "Lee3", Surname = "Morgan", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(2022,1,5), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 918, Forename = "Chris3", Surname = "Baker", Email = @"Sam.Taylor@mail.example", LockedOut = true, LastLogin = new DateTime(2023,2,1), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 919, Forename = "Jordan3", Surname = "Ellis", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(2023,4,30), UserAssignments = userAssignments },
                new PollingStationUser{ UserId = 920, Forename = "Robin3", Surname = "Hayes", Email = @"Sam.Taylor@mail.example", LockedOut = false, LastLogin = new DateTime(1900,1,1), UserAssignments = userAssignments },
        };
            // This is cleared only after Users is filled. Otherwise an empty list would briefly
            // render as "No users found".
            Loading = false;
        }
        /// <summary>
        /// This decides whether the user passes the text filter. It has a side effect: every match
        /// advances _rowCounter. It therefore has to be called exactly once per user per render,
        /// and before PageMatch.
        /// </summary>
        private bool SearchMatch(PollingStationUser user)
        {
            // An empty or null filter matches everyone. The comparison is a case-insensitive
            // substring test on forename, surname and email, done by lowering both sides.
            if (string.IsNullOrEmpty(SearchText) ||
                user.Forename.ToLower().Contains(SearchText.ToLower()) ||
                user.Surname.ToLower().Contains(SearchText.ToLower()) ||
                user.Email.ToLower().Contains(SearchText.ToLower()))
            {
                // The counter becomes this user's 1-based position among the matches. PageMatch
                // reads it next.
                _rowCounter++;
                // By the time this returns, the counter has already moved, so the caller's
                // PageMatch reads this user's position. The SearchText.ToLower() calls sit behind
                // the IsNullOrEmpty test in the || chain, so they are never reached with a null
                // filter.
                return true;
            }
            // A user that fails the filter takes no position, so later matches close up behind it.
            // With filter "3", the first match is the sixteenth user in the list, UserId 16, and
            // the counter makes it match 1, the first row of page 1.
            return false;
        }
        /// <summary>
        /// This reports whether the match just counted by SearchMatch falls on the current page. It
        /// looks only at _rowCounter, so calling it without a preceding match would test a stale
        /// position.
        /// </summary>
        private bool PageMatch()
        {
            // The lower bound is exclusive and the upper bound inclusive. For page 2 with 8 rows,
            // min is 8 and max is 16, so matches 9 to 16 are shown.
            int min = (_pageNumber - 1) * _rowsPerPage;
            // For the last unfiltered page, 23, min is 176 and max is 184. Only matches 177 to 180
            // exist, so that page shows 4 rows and positions 181 to 184 stay empty.
            int max = _pageNumber * _rowsPerPage;
            // The test covers one window of _rowsPerPage positions. If _pageNumber were 0 or
            // below, max would be 0 or below and no positive counter could pass, so the body would
            // be empty. A page number past the last page also shows nothing, because no counter
            // value reaches its window.
            if (_rowCounter > min && _rowCounter <= max)
            {
                // True adds the row to the table. SearchMatch has already counted this user, so
                // the count goes on the same way whether or not the row is shown.
                return true;
            }

            // A match outside the window is still counted. That is how _rowCounter reaches the
            // full total that PagingControl needs, even though only one page of rows is drawn.
            return false;
        }
        /// <summary>
        /// PagingControl calls this through an EventCallback, which makes the page render again.
        /// The counter is zeroed so the next render counts matches from the first user.
        /// </summary>
        private void SelectPage(int pageIndex)
        {
            // The value is taken as given. It is expected to be 1-based, like _pageNumber.
            _pageNumber = pageIndex;
            // After this the next render starts counting at 1, so page 3 picks up matches 17 to
            // 24. Without the reset, an unfiltered render would begin at 181, and page 3's window
            // of 17 to 24 would match no one. The filter in _searchText is left as it is, so
            // paging stays within the current search.
            _rowCounter = 0;
        }
        /// <summary>
        /// AddNewUser calls this with a valid new user, which gets the next free UserId so the
        /// render keys stay distinct. The counter is zeroed as SelectPage does, or the next render
        /// would count on from the last total.
        /// </summary>
        private void AddUser(PollingStationUser user)
        {
            // The next id comes from the highest existing id, not from the count, because the ids
            // have gaps. The sample list holds 180 users but its highest id is 920, so the new
            // user gets 921. Max throws on an empty sequence, so this relies on Users holding at
            // least one user, which is true after initialisation. The id is written into the
            // object that AddNewUser handed in.
            user.UserId = Users.Max(u => u.UserId) + 1;
            // Append yields a lazy sequence, and ToList turns it into a new list that replaces the
            // old one, so the next render's Count() and loop work on a materialised collection.
            // The new user goes at the end. With no filter it becomes match 181 and appears on
            // page 23, whose window runs from 177 to 184.
            Users = Users.Append(user).ToList();
            // Without this, the render caused by the callback would go on counting from the last
            // total. Neither the filter nor the page number is touched, so the view stays on its
            // current page, and the new user may appear on a different page.
            _rowCounter = 0;
        }
        /// <summary>
        /// The markup is built by hand. Each sequence number belongs to a fixed place in this
        /// method and must not change between renders, or the diff will treat elements as new.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The outer row container. It is the first element opened here and the last one
            // closed, at the end of this method.
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "row justify-content-center ces-user-management");
            // The white content column that holds the header bar, the table area and the pager. It
            // is closed just before the outer container.
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "col-12 bg-white p-3");

            // The header bar opened here holds three columns: the title, the search box and the
            // add-user column. It is closed after the add-user column.
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "row justify-content-between align-items-center ces-bg-app mb-2 mx-0 py-2");
            // AddMarkupContent inserts this title block as one raw markup frame, so the diff
            // treats it as a single unit. The line break and spaces at its end are emitted as text
            // between this block and the next element.
            builder.AddMarkupContent(6, "<div class=\"col-md-4\"><h2 class=\"mb-0\">User Management</h2></div>\r\n            ");
            // The search column. It stays open across the label and the input and is closed right
            // after the input.
            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "col-md-5 ces-search-box");
            // The label's for value names the id given to the input below, so clicking the label
            // moves focus to the search box.
            builder.AddMarkupContent(9, "<label for=\"usm-search\">Search</label>\r\n                ");
            // All of the input's attributes, including the binding and SetUpdatesAttributeName,
            // are added straight after this OpenElement and before its CloseElement. The builder
            // accepts attributes only in that position.
            builder.OpenElement(10, "input");
            builder.AddAttribute(11, "class", "rounded");
            builder.AddAttribute(12, "type", "text");
            // This id has to match the label's for value above, or the label and the box are no
            // longer linked.
            builder.AddAttribute(13, "id", "usm-search");
            // The placeholder shows whenever the box is empty, including the first render, when
            // SearchText is still null.
            builder.AddAttribute(14, "placeholder", "Search");
            // FormatValue turns the null SearchText into an absent value, so the box starts empty.
            builder.AddAttribute(15, "value", BindConverter.FormatValue(SearchText));
            // The binder runs on every keystroke ("oninput"), not on change. Each keystroke
            // therefore resets the page to 1 through the setter.
            builder.AddAttribute(16, "oninput", EventCallback.Factory.CreateBinder(this, value => SearchText = value, SearchText));
            // This tells the renderer that the oninput binding updates "value", so the text being
            // typed is not overwritten during the diff.
            builder.SetUpdatesAttributeName("value");
            // Closes the input opened at sequence 10.
            builder.CloseElement();
            // Closes the search column opened at sequence 7.
            builder.CloseElement();
            // Whitespace text emitted between the search column and the add-user column.
            builder.AddMarkupContent(17, "\r\n            ");
            // The column that hosts the add-user component. The col-auto class sizes it to its
            // content within the header row.
            builder.OpenElement(18, "div");
            builder.AddAttribute(19, "class", "col-auto");
            // A valid new user comes back through OnUserAdded, and AddUser puts it in the list.
            builder.OpenComponent<AddNewUser>(20);
            // The sequence number 40 is a fixed literal at this spot, and that fixed value is all
            // the diff needs to match the attribute across renders. Because the callback is
            // created with this page as receiver, the page renders again after AddUser has run.
            builder.AddAttribute(40, "OnUserAdded", EventCallback.Factory.Create<PollingStationUser>(this, AddUser));
            // Closes the AddNewUser component frame.
            builder.CloseComponent();
            // Closes the add-user column.
            builder.CloseElement();
            // Closes the header bar opened at sequence 4.
            builder.CloseElement();

            // Whitespace text between the header bar and the table area.
            builder.AddMarkupContent(21, "\r\n        ");
            // The row that holds the table, the loading message or the empty message. It is opened
            // and closed outside the branch, so this container keeps its place in the layout
            // whichever of the three is drawn.
            builder.OpenElement(22, "div");
            builder.AddAttribute(23, "class", "row mx-0");
            // The table is drawn whenever there is any user, even if the filter matches none. In
            // that case the body is empty and "No users found" is not shown.
            if (Users != null && Users.Count() > 0)
            {
                // The table and its header are drawn only in this branch, so they appear only once
                // at least one user exists.
                builder.OpenElement(24, "table");
                builder.AddAttribute(25, "class", "w-100 table table-hover");
                // The header is one raw markup block with seven cells: an unlabelled first column,
                // then First Name, Surname, Email, Last Login and Status, then an unlabelled last
                // column.
                builder.AddMarkupContent(26, "<thead><tr class=\"bg-light\"><th class=\"expandbuttoncol\"></th>\r\n                            <th>First Name</th>\r\n                            <th>Surname</th>\r\n                            <th>Email</th>\r\n                            <th>Last Login</th>\r\n                            <th class=\"statuscol\">Status</th>\r\n                            <th class=\"messagebuttoncol\"></th></tr></thead>\r\n                    ");
                // The body receives one ExpandableUser component for each user on the current page
                // and nothing else.
                builder.OpenElement(27, "tbody");
                // The order of this loop matters. Every user must pass through SearchMatch so that
                // _rowCounter ends up equal to the total number of matches, including those on
                // later pages.
                foreach (var user in Users)
                {
                    // The && order is required. SearchMatch must run first so that it advances the
                    // counter, and PageMatch is evaluated only for users that matched.
                    if (SearchMatch(user) && PageMatch())
                    {
                        // Sequence 28 is reused on every loop pass. This is the expected pattern
                        // for repeated content; SetKey tells the rows apart.
                        builder.OpenComponent<ExpandableUser>(28);
                        // Each row component gets its user as the User parameter. This page passes
                        // nothing else, so anything a row shows comes from that user.
                        builder.AddAttribute(29, "User", user);
                        // The key lets Blazor keep each row's component state with its user when
                        // paging or filtering shifts the rows. Two users with the same UserId
                        // would make rendering throw.
                        builder.SetKey(user.UserId);
                        // Closes this row's component frame before the loop moves on to the next
                        // user.
                        builder.CloseComponent();
                    }
                }
                // Closes the body. It can be empty when the filter matched no one, or when the
                // page number lies past the last match.
                builder.CloseElement();
                // Closes the table opened at sequence 24.
                builder.CloseElement();
            }
            else if (Loading)
            {
                // Reached only when Users is empty and Loading is still true. That is the case in
                // a render before the sample list has been assigned.
                builder.AddMarkupContent(30, "<div>Loading users...</div>");
            }
            else
            {
                // Reached when Users is null or empty after Loading has been cleared. With the
                // sample data this branch does not show, because the list is only ever replaced by
                // a longer one after initialisation.
                builder.AddMarkupContent(31, "<div>No users found</div>");
            }
            // Closes the table area opened at sequence 22. This happens on every branch, so the
            // nesting stays the same.
            builder.CloseElement();

            // Whitespace text between the table area and the pager row.
            builder.AddMarkupContent(32, "\r\n        ");
            // The row that holds the pager, below the table area.
            builder.OpenElement(33, "div");
            builder.AddAttribute(34, "class", "row page-counters");
            // This has to come after the table loop. Only then does _rowCounter hold the full
            // match count rather than a partial one.
            builder.OpenComponent<PagingControl>(35);
            // A page click comes back here as an int. Handling it re-renders this component with
            // the new page.
            builder.AddAttribute(36, "SetParentPageNumber", EventCallback.Factory.Create<int>(this, SelectPage));
            // This is the total number of users matching the search, not the number on the current
            // page. For example, a filter matching 20 users gives 20 here and 3 pages of 8.
            builder.AddAttribute(37, "RowCounter", _rowCounter);
            // The pager receives the same page size that PageMatch used in this render, so both
            // work from the same numbers. For example, 45 matches at 8 rows per page fill 5 full
            // windows and 5 rows of a sixth.
            builder.AddAttribute(38, "RowsPerPage", _rowsPerPage);
            // The pager receives the page that PageMatch has just drawn, so the pager and the
            // table agree on the current page.
            builder.AddAttribute(39, "PageNumber", _pageNumber);
            // Closes the PagingControl component frame.
            builder.CloseComponent();
            // Closes the pager row opened at sequence 33.
            builder.CloseElement();

            // Closes the white content column opened at sequence 2.
            builder.CloseElement();
            // Closes the outer container opened at sequence 0. On every branch, each OpenElement
            // and OpenComponent in this method has now been matched by a close, leaving the
            // builder balanced.
            builder.CloseElement();
        }
    }
}
