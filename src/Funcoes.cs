/*
 * Holds two nested helper types. PositionControl is a serializable x/y/z triple whose z stays -3
 * unless the three-argument constructor sets it. CustomTimer is a countdown that runs only while
 * Ativo is set.
 */
using UnityEngine;

public class Funcoes : MonoBehaviour
{
    [System.Serializable]
    public class PositionControl
    {
        public float x;
        public float y;
        public float z = -3;

        public PositionControl(float xx, float yy)
        {
            x = xx;
            y = yy;
        }

        public PositionControl(float xx, float yy, float zz)
        {
            x = xx;
            y = yy;
            z = zz;
        }
    }

    public class CustomTimer
    {
        public float tmrTimer;
        public bool Ativo;
        public CustomTimer()
        {

        }

        /// <summary>
        /// Subtracts Time.deltaTime, so it counts in seconds only when called once per frame. At
        /// zero it clamps to 0 and clears Ativo, so later calls do nothing until AtivaTimer starts
        /// it again.
        /// </summary>
        public void BaixaTempoTimer()
        {
            if (Ativo)
            {

                tmrTimer -= Time.deltaTime;

                if (tmrTimer <= 0f)
                {
                    tmrTimer = 0f;
                    Ativo = false;
                }

            }
        }


        /// <summary>
        /// Restarting overwrites any time that was left.
        /// </summary>
        public void AtivaTimer(float time)
        {

            tmrTimer = time;

            Ativo = true;
        }
    }
}
