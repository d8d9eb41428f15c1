/*
 * Holds two lists of bar diameters, each created empty at construction.
 */
using System.Collections.Generic;

namespace REX.API.Reinforcement.Design
{
    public class DesignSettings
    {
        public List<double> RSTdiams = new List<double>();
        public List<double> ROBOTdiams = new List<double>();
    }
}
