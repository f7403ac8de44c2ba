/*
 * Push request holding a list of PushData batches that starts empty; its base class adds nothing.
 */
using System.Collections.Generic;

namespace Selvolia.Medical.Server
{
    public class PushParameters : PushParametersBase
    {
        public PushParameters() {
            Data = new List<PushData>();
        }
        public List<PushData> Data { get; set; }
    }


    public class PushParametersBase
    {
    }
}
