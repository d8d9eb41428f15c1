namespace DALVITIX.DB
{
    /// <summary>
    /// MStory class는 해석모델의 층정보를 가지고 있으며, *STORY 트리갑을 파싱해 생성된다. 
    /// </summary>
    public class MStory
    {
        public string sName;
        public double level;
        public bool bFLDIAP;
        public MemberStatus m_flag;

        /// <summary>
        /// 생성자.
        /// <para> 층정보에서 필요한 것은 명칭, EL, 판강성 가새제외 여부이며 이외는 무시한다.</para>
        /// </summary>
        /// <param name="sName"> 층명칭 </param>
        /// <param name="level"> 층의 EL </param>
        /// <param name="bFLDIAP">  판 강성 가새제외 여부</param>
        public MStory(string sName, double level, bool bFLDIAP)
        {
            this.sName = sName;
            this.level = level;
            this.bFLDIAP = bFLDIAP;
            m_flag = MemberStatus.Original;
        }

        public MemberStatus Flag { get => m_flag; set => m_flag = value; }

        /// <summary>
        /// 생성자
        /// </summary>
        /// <param name="lvl"> 복사대상인 다른 layer </param>
        public MStory(MStory lvl)
        {
            sName = lvl.sName;
            level = lvl.level;
            bFLDIAP = lvl.bFLDIAP;
            m_flag = MemberStatus.Original;
        }
        /// <summary>
        /// 생성자(Empty)
        /// </summary>
        public MStory() { }


        /// <summary>
        /// 비교구문
        /// </summary>
        public int CompareTo(object obj)
        {
            MStory param = (MStory)obj;

            if (this.sName == param.sName) return 0;
            else
            {
                if (this.level > param.level)
                    return 1;
                else if (level < param.level)
                    return -1;
                else
                    return 0;
            }
        }
    }
}
