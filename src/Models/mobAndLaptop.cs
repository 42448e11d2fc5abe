/*
 * Carries a list of mobiles and a list of laptops as one object.
 */
using System.Collections.Generic;

namespace EADPostMid.Models
{
    public class mobAndLaptop
    {
        public List<Mobiles> mobile { get; set; }
        public List<laptops> laptop { get; set; }
    }
}
