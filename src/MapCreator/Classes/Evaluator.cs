/*
 * Evaluates a boolean condition string over the current date with an operator-precedence parser:
 * one stack of operators, one of values, and '#' both pushed as a bottom marker and appended as an
 * end marker. The tokens are digits, the date variables m, w, d and D, the comparisons = < > !=, &
 * and | as and/or, ^ as a unary not, and parentheses. The expression and the read position are
 * static fields shared by Evaluer and readNext, so calls must not overlap. The result is true only
 * when the final value is 1.
 */
using System;
using System.Collections;

namespace MapCreator.Classes
{
    /// <summary>
    /// 适应达特茅斯学院使用的四则运算公式，
    /// 
    /// 达特茅斯学院的四则运算公式处理方法：利用运算符堆栈和操作数堆栈，从左往右进行公式读取，遇到操作数先压入操作数栈，然后读取，遇到公式之后
    /// 将当前运算符和运算符栈顶的运算符进行优先级比较，如果优先级高，继续读取操作数压入栈，如果低，则立刻计算，调用计算函数，该计算只计算栈顶一次
    /// 计算完毕之后回到读一个步骤，直到最终计算结果存放在操作数栈顶
    /// 
    /// 为了减少代码冗余，防止频繁的访问垃圾收集器，这个类将介绍算法
    /// 
    /// 这种方法的缺点是，在获取运算符和运算符进行比较的时候，由于运算符堆栈对象只能够存储对象，所有要获取运算符，必须进行类型转换，导致
    /// 
    /// 后面部分的代码可能看起来很冗余。
    /// </summary>
    public static class Evaluator
    {
        /// <summary>
        /// 公式
        /// </summary>
        private static String expression;

        /// <summary>
        /// 堆栈控制
        /// </summary>
        private static int currentPointer;

        /// <summary>
        /// 计算工具
        /// </summary>
        public static bool Evaluer(String ex)
        {
            Stack operators = new Stack();
            Stack values = new Stack();

            // Example: "1=1&2>1" pushes 1, =, 1. The '&' ranks lower than '=', so 1=1 becomes 1
            // and '&' is read again. The same happens for 2>1 at '#'. Then '&' reduces to 1, and
            // '#' meets '#', which ends the loop with true.
            expression = ex + "#";
            currentPointer = 0;


            operators.Push("#");

            bool done = false;

            //从左往右对公式进行阅读，for each 进行实现,如果是操作数，压入操作数站，如果是运算符，和运算符栈顶的元素进行比较优先级
            //如果比栈顶元素优先级大，压入栈，否则立刻运算,完成计算
            while (!done)
            {

                // remember were read
                int lastReadPosition = currentPointer;

                string nextRead = readNext();
                // An unrecognized character makes readNext return an empty string, and indexing it
                // here throws.
                if (char.IsLetterOrDigit(nextRead[0]))
                { // its a number or variable                 
                    if (char.IsDigit(nextRead[0]))
                        values.Push(nextRead);
                    else
                        values.Push(evaluerValue(nextRead));
                }
                else if (nextRead == "(")  //读取的值是左括弧
                    operators.Push(nextRead);
                else if (priority(nextRead) > priority((String)operators.Peek()))
                    operators.Push(nextRead);
                else if ((String)operators.Peek() == "#" && nextRead == "#") // its over
                {
                    operators.Pop();
                    done = true;
                }
                else
                {
                    calculate(operators, values);
                    // Rewinds so the token just read is compared with the new stack top.
                    currentPointer = lastReadPosition;
                }

            }

            // The result should be in the top of the value stack.
            if (values.Count != 1)
                throw new System.Exception();
            // The value stack mixes strings and boxed ints, so values are parsed through ToString.
            return int.Parse(values.Pop().ToString()) == 1;
        }

        /// <summary>
        /// 滚动读取进公式一个字母
        /// </summary>
        private static string readNext()
        {

            switch (expression[currentPointer])
            {

                case '#':
                case '&':
                case '(':
                case ')':
                case '<':
                case '=':
                case '>':
                case '^':
                case '|':
                case 'w':
                case 'm':
                case 'd':
                case 'D':
                    string result = expression.Substring(currentPointer, 1);

                    currentPointer++;
                    return result;

                case '!':
                    // '!' is taken as the two-character "!=".
                    result = expression.Substring(currentPointer, 2);
                    currentPointer += 2;
                    return result;
                default: // read a number

                    int nextPointer = currentPointer;
                    // Reads a run of digits; the appended '#' always stops the scan.
                    while (char.IsDigit(expression[nextPointer]))
                        nextPointer++;
                    result = expression.Substring(currentPointer, nextPointer - currentPointer);
                    currentPointer = nextPointer;

                    return result;
            }
        }

        private static int priority(string s)
        {

            // Ranks: '#' -2 and '(' -1 lie below everything so that any operator stacks on them;
            // ')' at 3 is always pushed and is then applied on the next token, which unwinds to
            // the matching '('.
            switch (s)
            {
                case "(": // lower 

                    return -1;
                case "^": // highest

                    return 2;

                case "&": case "|": // lowest

                    return 0;
                case ")": // higher than 1...

                    return 3;
                case "#": // lower than 1...

                    return -2;
                default:
                    return 1;
            }
        }
        /// <summary>
        /// 读取外部自动化变量，变量形式为 m,w,d,D 表示月，星期，日，月日
        /// </summary>
        private static string evaluerValue(string v)
        {
            // This one should be provided by the interpreter
            if (v == "m")
                return DateTime.Now.Month.ToString();

            // This one should be provided by the interpreter
            if (v == "w")
            {
                // Monday maps to 1 and Sunday to 7.
                switch (DateTime.Now.DayOfWeek)
                {
                    case DayOfWeek.Monday:
                        return 1.ToString();
                    case DayOfWeek.Tuesday:
                        return 2.ToString();
                    case DayOfWeek.Wednesday:
                        return 3.ToString();
                    case DayOfWeek.Thursday:
                        return 4.ToString();
                    case DayOfWeek.Friday:
                        return 5.ToString();
                    case DayOfWeek.Saturday:
                        return 6.ToString();
                    default://sunday:

                        return 7.ToString();
                }
            }

            // This one should be provided by the interpreter
            if (v == "d")
                return DateTime.Now.Day.ToString();
            if (v == "D")
            {
                // Month and day as "MMdd": March 5 gives "0305", which later parses as 305, so
                // conditions compare against numbers such as 1225.
                return DateTime.Now.ToString("MMdd");
            }

            throw new System.Exception(v + " can not be evaluted");
        }

        //只进行计算和运算符栈顶的单次运算
        private static void calculate(Stack operators, Stack values)
        {
            String op = (String)operators.Peek();

            // A closing parenthesis applies every operator above its '(' and then drops both.
            if (op == ")")
            {
                operators.Pop();
                while ((String)operators.Peek() != "(")
                    calculate(operators, values);

                operators.Pop();
                return;
            }

            if (op == "^")
            {
                op = (String)operators.Pop();

                int value = int.Parse(values.Pop().ToString());

                // Unary not: any nonzero value becomes 0 and 0 becomes 1.
                values.Push(value != 0 ? 0 : 1);
                return;
            }

            op = (String)operators.Pop();

            // Popped in reverse, so value1 is the left operand.
            int value2 = int.Parse(values.Pop().ToString());
            int value1 = int.Parse(values.Pop().ToString());


            switch (op)
            {
                case "=":
                    values.Push((value1 == value2) ? 1 : 0);
                    break;
                case ">":
                    values.Push((value1 > value2) ? 1 : 0);
                    break;
                case "<":
                    values.Push((value1 < value2) ? 1 : 0);
                    break;
                case "!=":
                    values.Push((value1 == value2) ? 0 : 1);
                    break;
                case "&":
                    // Only positive values count as true.
                    values.Push((value1 > 0 && value2 > 0) ? 1 : 0);
                    break;
                case "|":
                    values.Push((value1 > 0 || value2 > 0) ? 1 : 0);
                    break;
                default:
                    // Both operands are already consumed and nothing is pushed, so the final count
                    // check in Evaluer then throws.
                    Console.WriteLine("unknown operator : " + op);
                    break;
            }
        }
    }
}
