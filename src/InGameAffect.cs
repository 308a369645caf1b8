/*
 * Keeps one game-wide effect state and pushes it onto the beasts held by the battle beast
 * generator. Switching invincibility on or off updates every beast in the generator's list at that
 * moment, while ApplyAffect lets a single beast take on the current state.
 */
using UnityEngine;

public class InGameAffect
{
        public static InGameAffect Instance
        {
                get
                {
                        // Created and initialized on first access, so the generator must already
                        // exist on GameHost by then.
                        if (m_Instance == null)
                        {
                                m_Instance = new InGameAffect();
                                m_Instance.Initialize();
                        }
                        return m_Instance;
                }
        }
        private static InGameAffect m_Instance = null;

        private enum EAffectCode
        {
                NONE, INVINCIBILITY
        };

        /// <summary>
        /// Starts as NONE, the enum's default value.
        /// </summary>
        private EAffectCode m_eAffectCode;
        private BattleBeastGenerator m_kBeastGenerator;



        private void Initialize()
        {
                m_kBeastGenerator = GameHost.BattleBeastGenerator;
        }


        public void ApplyAffect(Beast kBeast)
        {
                // With NONE nothing happens, so this never clears invincibility on a beast.
                if (m_eAffectCode == EAffectCode.INVINCIBILITY)
                {
                        Invincibility(kBeast);
                }
        }


        public bool IsInvincibility()
        {
                bool bResult = (m_eAffectCode == EAffectCode.INVINCIBILITY);
                return bResult;
        }


        public void Invincibility()
        {
                m_eAffectCode = EAffectCode.INVINCIBILITY;
                // Only beasts in the list now are changed; a beast passed to ApplyAffect later
                // picks the state up from m_eAffectCode.
                foreach (Beast kBeast in m_kBeastGenerator.GenerateBeasts)
                {
                        Invincibility(kBeast);
                }
        }


        private void Invincibility(Beast kBeast)
        {
                kBeast.Invincibility(true);
        }


        public void Invalidation()
        {
                m_eAffectCode = EAffectCode.NONE;
                foreach (Beast kBeast in m_kBeastGenerator.GenerateBeasts)
                {
                        kBeast.Invincibility(false);
                }
        }
}
