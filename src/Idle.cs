/*
 * Idle animal state that waits a random 1 to 3 seconds. It hands over earlier to any state
 * forceStateCheck returns for Reaction or Eat. When time is up it picks ChangeLayer, RareAnimation
 * or Normal, but both of the first checks return false, so Normal follows.
 */
using UnityEngine;


public class Idle : IAnimalState
{
    private float _time;
    private float _finish_time;

    public void enter(AnimalController c)
    {
        _finish_time = Random.Range(1f, 3f);
    }


    public IAnimalState update(AnimalController c)
    {
        //割り込むステータスチェック
        IAnimalState emg_state = c.forceStateCheck("Reaction", "Eat");
        if (emg_state != null)
        {
            return emg_state;
        }

        //待ち時間
        _time += Time.deltaTime;

        if (_time >= _finish_time)
        {

            //レイヤーが変わるか
            if (_isOrderChange())
            {
                return new ChangeLayer();
            }

            //レア行動をするか
            if (_isRareChange())
            {
                return new RareAnimation();
            }

            return new Normal();
        }

        return null;
    }

    bool _isOrderChange()
    {
        return false;
    }

    bool _isRareChange()
    {
        return false;
    }
}
