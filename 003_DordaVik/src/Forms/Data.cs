/*
 * Holds four lists of records: fee classifications, settlements, registration info and patient
 * insurance info.
 */
using System.Collections.Generic;

namespace DordaVik.Forms {
  public  class Data {

        public List<Classification> classification { get; set; }

        public List<Settlement> settlement { get; set; }

        public List<Reginfo> reginfo { get; set; }

        public List<Patinsuinfo> patinsuinfo { get; set; }
    }
}
