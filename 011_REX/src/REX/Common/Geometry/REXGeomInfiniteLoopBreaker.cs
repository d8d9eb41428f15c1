namespace REX.Common.Geometry
{
    /// <summary>
    /// Breaking up the recursive thread when it is endless
    /// </summary>
	class REXGeomInfiniteLoopBreaker
	{
        public int max;
        public int count;

		public REXGeomInfiniteLoopBreaker(int in_max)
		{
            max = in_max;
            count = 0;
		}

        /// <summary>
        /// Step the count number at each recursive thread times
        /// </summary>
        public void StepPlus ()
        {
            count++;

            if (count > max)
            {
                throw new ExceptionGeomAnalyzer(EGeomResult.InfiniteLoop);
            }
        }
	}
}
