/*
 * Lists fourteen named directories; the numbered comments mark each member's underlying integer
 * value, from 0 to 13.
 */
namespace WelraVo.Data.DirectoryPath
{
    public enum DirectoryEnum
    {
        /*00*/ Blocos,
        /*01*/ Cadastro,
        /*02*/ Menu,
        /*03*/ Data,
        /*04*/ Cfg,
        /*05*/ Templates,
        /*06*/ NotasDetalhes,
        /*07*/ App,
        /*08*/ Licensas,
        /*09*/ Imagens,
        /*10*/ Folhas,
        /*11*/ Setas,
        /*12*/ Indicacoes,
        /*13*/ Equipamentos,
    }
}
