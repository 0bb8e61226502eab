using System.Collections.Generic;

namespace DordaVik.Forms
{
    public class Data
    {
        public List<Classification> classification { get; set; }
        public List<Settlement> settlement { get; set; }
        public List<Reginfo> reginfo { get; set; }
    }
}
