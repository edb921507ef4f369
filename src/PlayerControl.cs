/*
 * Drives the player ball. Each physics step nudges forward speed toward maxSpeed, pulls nearby
 * coins in while magnet is set, and steers from either the button direction or device tilt.
 * Collisions and triggers from rails, pins, enemies and coins play sounds, briefly show effect
 * objects through coroutines, and report to the game manager and camera script. EnumyCrush sets
 * die and makes the collider a trigger so the ball drops. PlayContinue then moves the ball to
 * continuePos and clears die. FeverStart raises maxSpeed to 25, and SpeedReset (called by springs)
 * sets it back to 20 and ends fever.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class PlayerControl : MonoBehaviour
{
    /// <summary>
    /// Holds the value last passed to DirectionSet and multiplies the sideways force in button
    /// mode, so its sign picks the side and 0 stops steering.
    /// </summary>
    float direction; //방향 저장
    Rigidbody _rigidbody;//플레이어의 rigidbody 받아옴

    Rigidbody cameraRigidbody; //카메라의 Rigidbody (돌림힘 사용)
    Transform cameraTransform;//카메라의 transform

    public GameObject railEffect;//이펙트
    public GameObject coinEffect;
    public GameObject pushEffect;
    public GameObject jumpEffect;

    public GameObject scoreBox;
    public GameObject pauseButton;

    public CameraControl _cameraControl;//카메라 컨트롤 스크립트수동 연결

    public AudioSource _audioSource;
    public AudioSource _bigAudioSource;

    public AudioClip coinSound;
    public AudioClip jumpSound;
    public AudioClip zeroPinSound;
    public AudioClip landSound;
    public AudioClip holeSound;
    public AudioClip pinSound;
    public AudioClip strikeSound;
    public AudioClip reviveSound;
    public AudioClip feverStartSound;
    public AudioClip feverPinSound;
    public AudioClip ballSelectSound;
    public AudioClip pushSound;
    public AudioClip startFeverSound;
   

    public SphereCollider _sphereCollider;//플레이어의 스피어콜라이더(낭떨어지 떨어질때 isTrigger로 변경위해서 필요)
    /// <summary>
    /// Re-enabled by PlayContinue only if DieRailColliderSet has stored one before.
    /// </summary>
    Collider dieRailCollider;//마지막으로 밟은 레일의 컬라이더 (컨티뉴때 사용)
    public GameManager _gameManager;//게임매니저 스크립트

    public GameObject feverRail;
    public Transform feverRevivePos;

    public Animator ballBox;

    public bool die;//죽는지 판단
    public bool tilt;//기울기 방식 판단
    public bool magnet;//자석 아이템
    public bool fever;
    /// <summary>
    /// Forward speed cap in units per second along z. FeverStart raises it to 25 and SpeedReset
    /// sets it to 20.
    /// </summary>
    public int maxSpeed = 20;
    public int controlSpeed = 220;

    /// <summary>
    /// The respawn point used by PlayContinue. It is overwritten by RailMaker on entry, by
    /// FeverRail landings and by FeverRevivePosSet.
    /// </summary>
    public Vector3 continuePos;

    void Start()
    {
        fever = false;
        die = false;
        cameraRigidbody = _cameraControl.GetComponent<Rigidbody>();
        cameraTransform = _cameraControl.GetComponent<Transform>();

        _rigidbody = GetComponent<Rigidbody>();

        // A single spin at start. Forward drive after that comes from the forces in FixedUpdate.
        _rigidbody.AddTorque(Vector3.right * 2000);//시작할때만 오른쪽으로 돌리는 방식으로 움직임

        StartCoroutine("LowUpdate");
    }

    private void FixedUpdate()
    {
        // Pushes forward below the cap and backward at or above it, so z speed hovers around
        // maxSpeed instead of growing without end.
        if (_rigidbody.velocity.z < maxSpeed)
        {
            _rigidbody.AddForce(Vector3.forward * 100);
        }
        else
        {
            _rigidbody.AddForce(Vector3.back * 100);
        }


        if (magnet)
        {
            // Radius 4 around the ball, with the layer index shifted into a bitmask so only
            // Coin-layer colliders are returned.
            Collider[] colls = Physics.OverlapSphere(this.transform.position, 4, 1 << LayerMask.NameToLayer("Coin"));//플레이어 기준 주변 반경 Coin레이어 찾음
            for (int i = 0; i < colls.Length; i++)
            {
                // Each coin is turned to face the ball and then moved along its own forward axis,
                // so it travels 25 units per second straight toward the player.
                colls[i].transform.LookAt(this.transform.position);
                colls[i].gameObject.transform.Translate(Vector3.forward * 25 * Time.deltaTime);
            }
        }


        // Button mode adds force, for example direction -1 with controlSpeed 220 gives -220 on x.
        // Tilt mode instead sets x velocity directly.
        if (tilt == false)
        {
            _rigidbody.AddForce(Vector3.right * direction * controlSpeed);
        }
        else
        {
            // Keeps the current y and z velocity and replaces only x. An accelerometer x of 0.4
            // gives a sideways speed of 6.
            _rigidbody.velocity = _rigidbody.velocity.y * Vector3.up + _rigidbody.velocity.z * Vector3.forward + Vector3.right * Input.acceleration.x * 15;
        }
    }

    /// <summary>
    /// Updates the animator's FastSpeed flag twice a second rather than every frame, reusing one
    /// WaitForSeconds object.
    /// </summary>
    IEnumerator LowUpdate()
    {
        WaitForSeconds delay = new WaitForSeconds(0.5f);

        while (true)
        {
            if (_rigidbody.velocity.z > 10)
            {
                ballBox.SetBool("FastSpeed", true);
            }
            else
            {
                ballBox.SetBool("FastSpeed", false);
            }


            yield return delay;
        }

    }
    public void DirectionSet(int num)//버튼으로 방향 받아옴
    {
        direction = num;
    }

    public void PlayStartFeverSound()
    {
        _audioSource.PlayOneShot(startFeverSound);
    }

    public void StrikeSoundOn()
    {
        _audioSource.PlayOneShot(strikeSound);
    }

    public void ZeroPin()
    {
        _bigAudioSource.Stop();
        _cameraControl.ShakeReset();
        _audioSource.PlayOneShot(zeroPinSound);
    }

    /// <summary>
    /// Dispatches on the tag of the object hit. Each tag plays its own sound and effect.
    /// </summary>
    private void OnCollisionEnter(Collision coll)
    {
        if (coll.gameObject.tag == "Rail")
        {
            if (coll.gameObject.GetComponent<RailColorChange>()!=null)
            {
                coll.gameObject.GetComponent<RailColorChange>().ChangeMaterial();
                _audioSource.PlayOneShot(landSound);
                StartCoroutine("RailEffectOn");
                // Landing on an ordinary recolouring rail hides the fever rail.
                feverRail.SetActive(false);
            }
            
        }
        else if(coll.gameObject.tag=="FeverRail")
        {
            _bigAudioSource.PlayOneShot(landSound);
            StartCoroutine("RailEffectOn");
            // Landing on the fever rail stores the current position so a continue respawns the
            // ball here.
            continuePos = this.transform.position; 
        }else if (coll.gameObject.tag=="FeverPin")
        {
            _gameManager.FeverCount();
            _audioSource.PlayOneShot(feverPinSound);
            _cameraControl.FeverShake();
        }else if (coll.gameObject.tag == "Enumy")
        {
            // Disabling the enemy's collider stops the same enemy from triggering a second crush.
            coll.gameObject.GetComponent<SphereCollider>().enabled = false;
            EnumyCrush();
        }else if(coll.gameObject.tag=="PushEnemy")
        {
            _audioSource.PlayOneShot(pushSound);
            _rigidbody.AddForce(Vector3.back * 3000);
            StartCoroutine("PushEffectOn");
        }
    }

    /// <summary>
    /// Coins and crush zones are triggers, so they are handled here instead of in OnCollisionEnter.
    /// </summary>
    private void OnTriggerEnter(Collider coll)
    {
        if (coll.tag == "Coin")
        {
            _audioSource.PlayOneShot(coinSound);
            coll.gameObject.SetActive(false);
            // Hiding the effect and stopping the running coroutine before restarting it means a
            // coin picked up within 0.5 s restarts the full 0.5 s flash.
            coinEffect.SetActive(false);
            StopCoroutine("CoinEffectOn");
            StartCoroutine("CoinEffectOn");
            _gameManager.CoinCountUp();
            
        }
        else if (coll.tag == "CrushJone")
        {
            CameraShake();
            _bigAudioSource.PlayOneShot(pinSound);
            // Disabling the zone makes the shake and pin sound fire once per zone until something
            // re-enables it.
            coll.enabled = false;
        }
    }

    public void CoinSoundOn()
    {
        _audioSource.PlayOneShot(coinSound);
    }
    IEnumerator RailEffectOn()
    {
        railEffect.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        railEffect.SetActive(false);
    }
    IEnumerator CoinEffectOn()
    {
        coinEffect.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        coinEffect.SetActive(false);
       
    }

    IEnumerator PushEffectOn()
    {
        pushEffect.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        pushEffect.SetActive(false);

    }

    IEnumerator JumpEffectOn()
    {
        jumpEffect.SetActive(true);
        yield return new WaitForSeconds(1.2f);
        jumpEffect.SetActive(false);
      
    }
    public void CameraShake()//카메라에 흔들림 구현
    {
        _cameraControl.Shake();
       
        


    }

    

    public void Jump()//스프링 누를때
    {
        _audioSource.PlayOneShot(jumpSound);
        _rigidbody.AddForce(Vector3.up * 9000);//위로 올리기
        _cameraControl.CameraLookJump();//카메라 위칫값 변경

        StartCoroutine("JumpEffectOn");
        
    }
    /// <summary>
    /// Guarded by die, so repeated hits have no effect until PlayContinue clears it. Hides the
    /// score and pause UI and hands control to the camera's death sequence.
    /// </summary>
    public void EnumyCrush()
    {
        if (die == false)
        {
            // As a trigger the sphere no longer rests on rails and falls. Revive sets it back to
            // solid.
            _sphereCollider.isTrigger = true;//낭떨어지로 떨어질때만 트리거로 변경
            scoreBox.SetActive(false);
            pauseButton.SetActive(false);
            die = true;//죽는상황 판단
            _audioSource.PlayOneShot(holeSound);
            _rigidbody.velocity = Vector3.zero;
            _rigidbody.AddForce(Vector3.down * 100);
            // Zeroed velocity plus a small downward push and a frozen z position make the ball
            // drop straight down instead of carrying on forward.
            _rigidbody.constraints = RigidbodyConstraints.FreezePositionZ;//위치 고정
           
            CameraShake();
            _cameraControl.CameraDie();//카메라 컨티뉴 용 함수실행
        }
    }

    public void DieRailColliderSet(Collider coll)//낭떨어지 떨어질때 밟은 레일 콜라이더 받아옴
    {
        dieRailCollider = coll;
    }

    public void GameOver()//컨티뉴 안 해주면 위치 회전 고정
    {
        _rigidbody.constraints = RigidbodyConstraints.FreezeAll;
    }

    public void Revive()//부활아이템 혹은 광고보고 부활해주기(오디오 재생)
    {
        _audioSource.PlayOneShot(reviveSound);
        _sphereCollider.isTrigger = false;
    }

    /// <summary>
    /// Respawns the ball 1 unit above and 1 unit behind continuePos. For example, a stored (2, 0,
    /// 50) puts the ball at (2, 1, 49).
    /// </summary>
    public void PlayContinue()//컨티뉴 해줌
    {
        if (dieRailCollider != null)
            dieRailCollider.enabled = true;
        this.transform.position = continuePos + new Vector3(0, 1f, -1f);
        die = false;


        _cameraControl.Continue();//카메라 위치 변경
    }

    /// <summary>
    /// Fever launches the ball upward with 5000, a smaller push than Jump's 9000, and reuses the
    /// jump sound and effect.
    /// </summary>
    public void FeverStart()
    {
        Debug.Log("fever");
        _audioSource.PlayOneShot(feverStartSound);
        fever = true;//피버 상황
        _cameraControl.FeverOn();
        maxSpeed = 25;//최대 속력 증가
        _audioSource.PlayOneShot(jumpSound);
        _rigidbody.AddForce(Vector3.up * 5000);
        _cameraControl.CameraLookJump();

        StartCoroutine("JumpEffectOn");

    }

    public void FeverRevivePosSet()//피버 타임중 죽을때 그 앞레일로 리스폰 시켜줌
    {
        continuePos = feverRevivePos.position;
    }

    /// <summary>
    /// Springs call this right after Jump. It ends fever if it is active and brakes hard with 10000
    /// backward before restoring the normal cap.
    /// </summary>
    public void SpeedReset()//스프링 밟을때 속도 초기화 피버 풀려버림
    {
        if (fever)
        {
            _cameraControl.FeverOff();
            fever = false;
        }
        _rigidbody.AddForce(Vector3.back * 10000);
        maxSpeed = 20;
    }

    public void BallSelectSound()
    {
        _audioSource.PlayOneShot(ballSelectSound);
    }
}
