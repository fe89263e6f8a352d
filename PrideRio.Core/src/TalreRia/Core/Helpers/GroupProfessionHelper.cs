/*
 * Holds a fixed text catalogue that sorts numeric profession ids into fifteen named categories,
 * each with a display icon and a description. All the data lives in one static string. Nothing
 * here parses or searches it, so any use depends on code that reads ProfessionGroup.
 */
namespace TalreRia.Core.Helpers
{
    public class GroupProfessionHelper
    {
        /// <summary>
        /// The constructor does nothing, and the class's only field is static, so instances carry
        /// no state of their own.
        /// </summary>
        public GroupProfessionHelper()
        {
        }
        /// <summary>
        /// Each of the fifteen groups, with ids 1 to 15, gives a title, an icon class string, a
        /// short description and a professions array of numeric ids. The keys are unquoted, as in
        /// JavaScript object literals, rather than quoted as strict JSON requires. To find a
        /// profession's group, a reader scans these arrays for its id. The field is static and
        /// settable, so assigning it anywhere changes what every reader sees.
        /// </summary>
        public static string ProfessionGroup = "[{id: 1,title: \"Beauty & Wellness\",icon: \"icon icon-haircut\",description: \"Salons, Spas, Life Coaches\",professions: [2,1,45,47,29,3,59,15,105,11,23,6,16,22,30,12,120]},{id: 2,title: \"Health & Fitness\",icon: \"icon icon-bench-press\",description: \"Yoga, Sports, Therapists\",professions: [24,39,9,187,25,14,53,20,17,109,186,267,185,10,69,86,61,103,136,80,148,119,143,100,58,111,255,247,220,271,162,244,144]},{id: 3,title: \"Classes & Events\",icon: \"icon icon-group-work\",description: \"Coaches, Weddings, Event Organisers\",professions: [169,170,87,65,195,196,124,18]},{id: 4,title: \"Professional Services\",icon: \"icon icon-tie\",description: \"Accountants, Attorneys, Consultants\",professions: [40,19,4,115,158,34,82,36,108,70,200,5,156,94,99,242,191,171,205,125,75,176]},{id: 5,title: \"Education & Tutoring\",icon: \"icon icon-graduation-hat\",description: \"Schools, Colleges, Tutors\",professions: [72,49,7,113,201]},{id: 6,title: \"Photography\",icon: \"icon icon-camera2\",description: \"Photographers, Videographers, Studios\",professions: [8,188,88,46,95]},{id: 7,title: \"Pet Services\",icon: \"icon icon-paw\",description: \"Pet Sitters, Groomers, Trainers\",professions: [21,38,238,181]},{id: 8,title: \"Meetings & Counselling\",icon: \"icon icon-users\",description: \"Interviews, Support Services\",professions: [57,248,150,243,137,227,230,159,54]},{id: 9,title: \"Activities\",icon: \"icon icon-archery\",description: \"Hot Air Balloons, Scuba, Art Activities\",professions: [229,42,135,182]},{id: 10,title: \"Administrative Services\",icon: \"icon icon-network\",description: \"Consulates, Government Institutions\",professions: [81,138,174,121,221]},{id: 11,title: \"Doctors & Clinics\",icon: \"icon icon-heart-pulse\",description: \"Dentists, Chiropractors, Physicians\",professions: [28,13,96,60,26,128,134,32,235,236,97,50,74,64,90,31,184,152,62,190,27,155,153,157,253,129,173,160]},{id: 12,title: \"Home Services\",icon: \"icon icon-home4\",description: \"Maid Services, Carpet Cleaning, Plumbers\",professions: [89,51,122,154,52,151,142,216,214,234,130,84,101,189,149,232,266,233,204]},{id: 13,title: \"Automobile\",icon: \"icon icon-car2\",description: \"Car Detailing, Driving Schools, Transportation\",professions: [43,177,126,37,76,110,116,172,78]},{id: 14,title: \"Spiritual Services\",icon: \"icon icon-star\",description: \"Readings, Psychics, Astrologers\",professions: [179,71,55,48,73,56,163,166,92,164,68]},{id: 15,title: \"Music & Dance\",icon: \"icon icon-guitar\",description: \"Studios, Schools, Dance\",professions: [104,141,175,35,98]}]";
    }
}
