/*
 * Moves the animal forward for three seconds: speed 0.8 during the first second, then 0.4. A
 * Reaction or Eat state from forceStateCheck takes over earlier. Once time is up, _isLayerChange
 * returns true, so the next state is ChangeLayer.
 */
using UnityEngine;


public class IdleForward : IAnimalState
{
    private float _time;
    private float _finish_time;

    public void enter(AnimalController c)
    {
        _finish_time = 3.0f;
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

        float ff = 0.8f;

        if (_time >= 1)
        {
            ff = 0.4f;
        }

        c.moveForward(ff);

        if (_time >= _finish_time)
        {


            if (_isLayerChange())
            {
                return new ChangeLayer();
            }

            return new Normal();
        }

        return null;
    }


    bool _isLayerChange()
    {

        return true;
    }
}
